/*
 * An enemy hidden at start. On Space release it may appear near target, then faces target and
 * walks along its local x. It hides again once too far away. It roars the first time a camera sees
 * it.
 */
using UnityEngine;
using System.Collections;

public class follow : MonoBehaviour {

	public AudioSource haojiao;
	public GameObject target;
	public float mapLength;
	public float prob;
	public float speed;

	private bool isDisappeared;
	private bool isright;

	private SpriteRenderer follow_spr;
	private BoxCollider2D follow_collider;

	private bool haojiaoed;

	private void Awake()
	{
		haojiaoed = false;
		follow_spr = GetComponent<SpriteRenderer> ();
		follow_collider = GetComponent<BoxCollider2D> ();
	}

	// Use this for initialization
	void Start()
	{
		follow_spr.enabled = false;
		follow_collider.enabled = false;
		isDisappeared = true;
		isright = true;

	}

	/// <summary>
	/// Plays the roar only once per instance, on the first time any camera sees the renderer.
	/// </summary>
	void OnBecameVisible()
	{
		if (!haojiaoed) {
			haojiao.Play ();
			haojiaoed = true;
		}
	}


	// Update is called once per frame
	void Update () 
	{
		//随机判断barrier出现地点
		if (Input.GetKeyUp (KeyCode.Space) && randomNum (0, 100) < prob) 
			{
			Debug.Log("" + randomNum (0, 100));
				// With mapLength 20, ran lies in -10..9 and is accepted only if its size exceeds
				// 4, so the enemy appears 5 to 10 units from target.
				int ran = randomNum (-(int)mapLength/2, (int)mapLength/2);
				if (Mathf.Abs(ran) > mapLength / 5f && isDisappeared)
				{
					StartCoroutine(fadeIn(0.5f));
					isDisappeared = false;
					transform.position = new Vector3 (target.transform.position.x + ran, target.transform.position.y, target.transform.position.z);
				}
			}


		// Gives +1 or -1 for the side target is on. When x matches, 0/0 gives NaN and neither turn
		// below runs.
		float direction = Mathf.Abs(target.transform.position.x - transform.position.x) / (target.transform.position.x - transform.position.x);

		// 图形朝方向的改变

		if (isright && direction < 0) 
		{
			transform.Rotate(0,-180,0);
			isright = false;

		}

		if (!isright && direction > 0) 
		{
			transform.Rotate(0,180,0);
			isright = true;
		}

		//以一定速度移动
		if (!isDisappeared) 
		{
			// Local x after the facing turns, so a positive speed walks toward target.
			transform.Translate(speed*Time.deltaTime,0,0);
		}
		//判断出画面并消失
	if (Mathf.Abs(transform.position.x - target.transform.position.x) > mapLength/2)
		{
			isDisappeared = true;
			follow_spr.enabled = false;
			follow_collider.enabled = false;
		}
	}


	//取范围内的随机整数
	int randomNum(int start, int end)
	{
		// Integer overload, so end is exclusive.
		return Random.Range (start, end);
	}

	// 渐变动画
	private IEnumerator fadeIn(float seconds)
	{
		// Alpha is zeroed before enabling to avoid a full-alpha flash. Full alpha is reached after
		// two thirds of seconds, about 0.33 s for 0.5.
		follow_spr.color = new Color(follow_spr.color.r, follow_spr.color.g, follow_spr.color.b, 0f);

		follow_spr.enabled = true;

		follow_collider.enabled = true;

		yield return new WaitForSeconds(seconds/3);

		follow_spr.color = new Color(follow_spr.color.r, follow_spr.color.g, follow_spr.color.b, 0.5f);

		yield return new WaitForSeconds(seconds/3);

		follow_spr.color = new Color(follow_spr.color.r, follow_spr.color.g, follow_spr.color.b, 1f);
	}
}
