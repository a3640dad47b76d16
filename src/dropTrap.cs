using UnityEngine;

/// <summary>
/// Trap that starts moving once the target passes beneath it with eyes open, and stops on its first
/// hit.
/// </summary>
public class dropTrap : MonoBehaviour {

	public GameObject target;
	public float speed;
	private bool getTarget;
	private bool hit;
	// Use this for initialization
	void Start () {
		getTarget = false;
		hit = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Horizontal span uses localScale as the width, which matches only a unit-sized sprite.
		if (target.transform.position.x > transform.position.x-transform.localScale.x/2) {
			if(target.transform.position.x < transform.position.x+transform.localScale.x/2)	
			{
				if(!Input.GetKey(KeyCode.Space))
				{
					getTarget = true;
				}
			}				
		}
		if (getTarget && !hit) {
			// speed is in units a second; a negative speed is needed to fall downward.
			transform.Translate(0,speed*Time.deltaTime,0);
		}
			
	}
	void OnTriggerEnter2D(Collider2D other){
		Debug.Log ("HIT");
		// Matches by name, so any object whose name starts with "player" stops the trap.
		if(other.name == "ground" || other.name.StartsWith("player")) 
		{
			hit = true;
		}
	}
}
