/*
 * Records a start point and a target offset by move_to. Lerp clamps t to 0..1, so with Time.time
 * as t, move and back give their end position after the first second.
 */
using UnityEngine;
using System.Collections;

public class trapMove : MonoBehaviour {
	public Vector2 move_to;
	public float speed;
	public float frenquence;

	private Vector3 ori_pos;
	private Vector3 targ_pos;

	private bool isMoving;

	// Use this for initialization
	void Start () {
		ori_pos = transform.position;
		// Offsets x and y by move_to; z is kept.
		targ_pos = new Vector3 (transform.position.x + move_to.x, transform.position.y + move_to.y, transform.position.z);
		isMoving = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void move()
	{
		transform.position = Vector3.Lerp (ori_pos,targ_pos,Time.time);
	}

	void back()
	{
		transform.position = Vector3.Lerp (targ_pos,ori_pos,Time.time);
	}


	IEnumerator wait(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
	}


}
