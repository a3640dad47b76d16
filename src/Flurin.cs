using UnityEngine;

/// <summary>
/// Does nothing yet; Start runs once, so the key check there only sees a press on that single
/// frame.
/// </summary>
public class Flurin : MonoBehaviour {

	public Texture2D blackPicture;
	// Use this for initialization
	void Start () 
	{
		if (Input.GetKeyDown (KeyCode.F)) 
		{
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
