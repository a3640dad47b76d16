/*
 * Drives a 2D player with a closed-eye mode. While Space is held and power remains, the player
 * walks, power drains and the cached tagged objects swap: unsafe objects, unsafe ground and traps
 * vanish and stop colliding, while safe ones become solid but stay hidden. Releasing Space
 * reverses this and regenerates power. Start caches the tagged objects once, so objects tagged
 * later are not swapped. A trap trigger marks the player dead and plays the die animation. All
 * animations go through ani_play, which shares one time accumulator and keeps a frame counter per
 * animation.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;



public class Controller : MonoBehaviour {



	/// <summary>
	/// Values double as indexes into the frameIndex array, so each animation keeps its own
	/// frame position.
	/// </summary>
	private enum state_ani {			//枚举状态类，将图片与数字对应

		RUN_RIGHT,

		RUN_LEFT,

		STAND,

		DIE,

	};



	/// <summary>
	/// Values serve as the sign of the walk step in move(). Only RIGHT is ever assigned in the
	/// shown code, so turning comes from rotating the transform instead.
	/// </summary>
	private enum state_player {		//人物朝向

		RIGHT = 1,

		LEFT = -1

	};



	/// <summary>
	/// This object is moved, rotated and animated; the script's own transform is touched only in
	/// dying().
	/// </summary>
	public GameObject player;		//传递一个人物进来

	public Sprite[] stand;			//stand图片

	public Sprite[] rightWalk;		//走路图片

	public Sprite[] die;			//die图片



	/// <summary>
	/// Power drains by one per second of closed-eye walking and regenerates at p_recover per
	/// second, up to about this value.
	/// </summary>
	public float maxPower;			//最大能量值

	public float p_recover;			//恢复速度

	public float speed;				//走的速度

	private float power;			//当前能量值

	private bool isdead;			//初始化不死

	private bool isdying;			//初始化不死

	private bool isClosed;			//初始化没闭眼

	/// <summary>
	/// Gates the closed-eye mode. It is cleared when power falls below zero and set again only once
	/// power climbs past a fifth of maxPower.
	/// </summary>
	private bool ispower;			//能量是否足够



	public AudioSource jiaobu;



	private GameObject[] unsafeObj;

	private GameObject[] safeObj;

	private GameObject[] unsafeGround;

	private GameObject[] safeGround;

	private GameObject[] trapObj;

	private GameObject background;	



	private SpriteRenderer InstMYSPRITE;

	private Vector2 movement;

	private int[] frameIndex;				// 图片切换计数器

	private state_player state;		// 设置初始面向为右



	// 特定时间内过渡动画图片

	private float mDelta = 0;

	/// <summary>
	/// Base rate for ani_play; the delay argument multiplies the frame interval 1/mFPS.
	/// </summary>
	public int mFPS = 60;



	// Use this for initialization

	void Awake () {

		//Sprite renderer,获得此物体

		InstMYSPRITE = new SpriteRenderer();

		// Twenty slots, one frame counter per animation; the state_ani values 0 to 3 pick the
		// slot.
		frameIndex = new int[20];

	}

	void Start () {

		unsafeObj = GameObject.FindGameObjectsWithTag("unsafe");	// 活动图标

		safeObj = GameObject.FindGameObjectsWithTag("safe");	// 静止图标



		unsafeGround = GameObject.FindGameObjectsWithTag("unsafeGround");	// 活动平台

		safeGround = GameObject.FindGameObjectsWithTag("safeGround");	// 活动平台



		trapObj = GameObject.FindGameObjectsWithTag("trap");	// 陷阱图标

		background = GameObject.Find ("background");	//Level的背景



		InstMYSPRITE = player.GetComponent<SpriteRenderer>();



		for (int i = 0; i < 20; i++) {	//初始化LIST

			frameIndex [i] = 0;

		}



		power = maxPower;		//能量值

		state = state_player.RIGHT;

		ispower = true;



		isClosed = false;

		isdead = false;

		isdying = false;

	}





	void Update () {



		// 脚步声

		if (isClosed && !jiaobu.isPlaying)

		{

			// isClosed still holds last frame's value here, so footsteps start one frame after
			// Space takes effect. The open-eye branch stops them every frame.
			jiaobu.Play ();

			Debug.Log ("play");

		}





		// 人物活着情况下

		if (!isdead) 

		{



			// 闭眼情况下

			if (Input.GetKey (KeyCode.Space)&&ispower) {					// 空格键盲视情况下出现动画

				move();



				closeEyes ();	//闭眼图标

				// Drains one unit per second held; with maxPower 5 the mode lasts about five
				// seconds from full.
				power -= Time.deltaTime;

				isClosed = true;

				// Slot RUN_RIGHT with delay 6: at mFPS 60, a new walk frame comes every 0.1 s.
				ani_play(rightWalk,(int)state_ani.RUN_RIGHT,6);	// 走路



				// 睁眼情况下

			} 

			else 

			{

				openEyes();

				jiaobu.Stop ();



				if(power < maxPower)

				{

					// The check comes before the add, so power can end up to one frame's gain
					// above maxPower.
					power += p_recover*Time.deltaTime;

				}

				isClosed = false;

				ani_play (stand, (int)state_ani.STAND, 5);		//站立动画

			}



			// 人物死情况下

		}

		else if (isdying) 

		{

			ani_play(die, (int)state_ani.DIE,8);	// 死亡动画

			// isdying clears once the counter reaches 4, after the frame at index 3 is shown.
			// isdead stays true, so Update sets no sprite afterwards.
			if(frameIndex [(int)state_ani.DIE] == 4)

			{

				isdying = false;

			}

		} 



		//能量不足时，则停止功能（imprement）

		if (power < 0)

		{

			ispower = false;

		}

		// Works with the check above as hysteresis. With maxPower 10, once power drops below 0,
		// Space does nothing until recovery passes 2, so the mode cannot flicker at empty.
		if (power > maxPower / 5) {

			ispower = true;

				}



		// 反方向运动

		if(Input.GetKeyDown(KeyCode.Z)&&!isClosed){

			// A 180-degree turn about y. move() translates in local space, so the same positive
			// step then walks the other way in world space. Turning is blocked while the eyes are
			// closed.
			player.transform.Rotate (0, -180, 0);



		}





		// 死亡后重新开始本关

		if (Input.GetKeyDown (KeyCode.R) && isdead) {

			// Reloads the current scene by index, and only after death.
			Application.LoadLevel (Application.loadedLevel);

		}



		// Forces x and z rotation to zero each frame, keeping only the y turn.
		player.transform.eulerAngles = new Vector3(0,player.transform.eulerAngles.y,0);


	}



	private void move()

	{

		// speed is in units a second, so the walk is the same at any frame rate.
		player.transform.Translate (speed * (int)state * Time.deltaTime, 0f, 0f);



	}







		// 帧率播放设置

	private void ani_play(Sprite[] AnimationNow, int ani_type, float delay)

	{

		//累计总和超过设定值，进入if语句，并消去累计总和

		mDelta += Time.deltaTime;		// 帧率通过此计算，不仅可以设定帧率，也可以每次帧率的间隔有所延缓。



		// Frame interval in seconds: with mFPS 60 and delay 5, 1/60*5 ≈ 0.083 s.
		float seconds = 1.0f/(mFPS)*delay;

		if (seconds < mDelta) {												// 完成动作的循环条件：总和达到设定帧率计算数



			// Keeps the overshoot so timing does not drift, but at most one frame advances per
			// call. mDelta is shared by every animation, so switching animations carries the
			// accumulated time over.
			mDelta = (seconds > 0) ? mDelta-seconds : 0; 				// 之前真正意义上执行动作的累计值清零



			// True即delay部分起作用，当delay越小动画越快，反之亦然。

			InstMYSPRITE.sprite=AnimationNow [frameIndex[ani_type]];			// 循环播放设置

			frameIndex [ani_type]++ ; 											// 动画集合编号序列



			// Wraps to the first frame, so the animation loops.
			if (frameIndex[ani_type] >= AnimationNow.Length)						// 动画循环

			{

				frameIndex [ani_type] = 0;

			}



		}



	}



	// 与上一个函数类似，仅没有delay参数，播放时将不受delay作用

	private void ani_play(Sprite[] AnimationNow, int ani_type)

	{

		// Same scheme with delay fixed at 1: one frame per 1/mFPS seconds.
		mDelta += Time.deltaTime;



		float seconds = 1.0f/(mFPS);

		if (seconds < mDelta) {



			mDelta = (seconds > 0) ? mDelta-seconds : 0;

			InstMYSPRITE.sprite=AnimationNow [frameIndex[ani_type]];

			frameIndex [ani_type]++ ; 



			if (frameIndex[ani_type] >= AnimationNow.Length)						

			{

				frameIndex [ani_type] = 0;

			}



		}

	}





	// 如果遇到陷阱，则进入isdead死亡动画播放；

	// 当人物与door碰撞时，切换场景

	void OnTriggerEnter2D(Collider2D other)

	{

		// Trap contact ends the alive branch of Update at once, stopping input, movement and power
		// use; the die animation starts next frame.
		if (other.gameObject.tag == "trap") {

			isdead = true;

			isdying = true;

			dying (other);

		}



		// Names are compared case-sensitively, so "door" and "Door" lead to different scenes.
		if (other.gameObject.name == "door")

		{

			Application.LoadLevel ("Level3");

		}

		if (other.gameObject.name == "Door")

		{

			Application.LoadLevel ("theme");

		}

	}





	void dying(Collider2D other)

	{

		// dying() is reached only from the trap branch, so a pillar must also carry the trap tag.
		// It moves the object this script is on, not necessarily player.
		if (other.name == "pillar") {

			transform.position = other.transform.position;

		}

	}







	// 图层闭眼情况设置，不可视情况下BoxCollider2D组件选择“No”

	private void closeEyes()

	{

		// Closed eyes: unsafe objects, unsafe ground and traps lose collider and renderer, so they
		// neither show nor block.
		for (int i = 0; i < unsafeObj.Length; i++) {

			if (unsafeObj [i].GetComponent<BoxCollider2D> () != null) {

				unsafeObj[i].GetComponent<BoxCollider2D>().enabled = false;

			}

			if (unsafeObj [i].GetComponent<SpriteRenderer> () != null) {

				unsafeObj[i].GetComponent<SpriteRenderer>().enabled = false;

			}

		}

		for (int i = 0; i < unsafeGround.Length; i++) {

			if (unsafeGround [i].GetComponent<BoxCollider2D> () != null) {

				unsafeGround[i].GetComponent<BoxCollider2D>().enabled = false;

			}

			unsafeGround[i].GetComponent<MeshRenderer>().enabled = false;

		}

		for (int i = 0; i < trapObj.Length; i++) {

			if (trapObj [i].GetComponent<BoxCollider2D> () != null) {

				trapObj[i].GetComponent<BoxCollider2D>().enabled = false;

			}

			if (trapObj [i].GetComponent<SpriteRenderer> () != null) {

				trapObj[i].GetComponent<SpriteRenderer>().enabled = false;

			}

		}

		// Safe objects and ground become solid but stay hidden, so the player walks on them
		// unseen.
		for (int i = 0; i < safeObj.Length; i++) {

			if (safeObj [i].GetComponent<BoxCollider2D> () != null) {

				safeObj[i].GetComponent<BoxCollider2D>().enabled = true;

			}

			if (safeObj [i].GetComponent<SpriteRenderer> () != null) {

				safeObj[i].GetComponent<SpriteRenderer>().enabled = false;

			}

		}
		for (int i = 0; i < safeGround.Length; i++) {

			if (safeGround [i].GetComponent<BoxCollider2D> () != null) {

				safeGround[i].GetComponent<BoxCollider2D>().enabled = true;

			}

			if (safeGround [i].GetComponent<MeshRenderer> () != null) {

				safeGround[i].GetComponent<MeshRenderer>().enabled = false;

			}

		}

	}



	// 图层睁眼情况设置，不可视情况下BoxCollider2D组件选择“No”

	private void openEyes()

	{

		// Open eyes: unsafe things and traps show and collide again.
		for (int i = 0; i < unsafeObj.Length; i++) {

			if (unsafeObj [i].GetComponent<BoxCollider2D> () != null) {

				unsafeObj[i].GetComponent<BoxCollider2D>().enabled = true;

			}

			if (unsafeObj [i].GetComponent<SpriteRenderer> () != null) {

				unsafeObj[i].GetComponent<SpriteRenderer>().enabled = true;

			}

		}

		for (int i = 0; i < unsafeGround.Length; i++) {

			if (unsafeGround [i].GetComponent<BoxCollider2D> () != null) {

				unsafeGround[i].GetComponent<BoxCollider2D>().enabled = true;

			}

			unsafeGround[i].GetComponent<MeshRenderer>().enabled = true;

		}

		for (int i = 0; i < trapObj.Length; i++) {

			if (trapObj [i].GetComponent<BoxCollider2D> () != null) {

				trapObj[i].GetComponent<BoxCollider2D>().enabled = true;

			}

			if (trapObj [i].GetComponent<SpriteRenderer> () != null) {

				trapObj[i].GetComponent<SpriteRenderer>().enabled = true;

			}

		}

		// Safe objects and ground lose their colliders and stay hidden; no shown code turns their
		// renderers on.
		for (int i = 0; i < safeObj.Length; i++) {

			if (safeObj [i].GetComponent<BoxCollider2D> () != null) {

				safeObj[i].GetComponent<BoxCollider2D>().enabled = false;

			}

			if (safeObj [i].GetComponent<SpriteRenderer> () != null) {

				safeObj[i].GetComponent<SpriteRenderer>().enabled = false;

			}

		}

		for (int i = 0; i < safeGround.Length; i++) {

			if (safeGround [i].GetComponent<BoxCollider2D> () != null) {

				safeGround[i].GetComponent<BoxCollider2D>().enabled = false;

			}

			if (safeGround [i].GetComponent<MeshRenderer> () != null) {

				safeGround[i].GetComponent<MeshRenderer>().enabled = false;

			}

		}

	}



	// 渐变动画，预备用

	private IEnumerator fadeIn(SpriteRenderer s_rend, float seconds)

	{

		// Must run through StartCoroutine. With seconds 0.9, alpha goes to 0 at 0.3 s, 0.5 at 0.6
		// s and 1 at 0.9 s, keeping the RGB.
		yield return new WaitForSeconds(seconds/3);



		s_rend.color = new Color(s_rend.color.r, s_rend.color.g, s_rend.color.b, 0f);



		yield return new WaitForSeconds(seconds/3);



		s_rend.color = new Color(s_rend.color.r, s_rend.color.g, s_rend.color.b, 0.5f);



		yield return new WaitForSeconds(seconds/3);



		s_rend.color = new Color(s_rend.color.r, s_rend.color.g, s_rend.color.b, 1f);

	}



	// 渐变动画，预备用

	private IEnumerator fadeOut(SpriteRenderer s_rend, float seconds)

	{

		// Mirror of fadeIn: alpha goes to 1, 0.5, then 0, each after a third of seconds.
		yield return new WaitForSeconds(seconds/3);



		s_rend.color = new Color(s_rend.color.r, s_rend.color.g, s_rend.color.b, 1f);



		yield return new WaitForSeconds(seconds/3);



		s_rend.color = new Color(s_rend.color.r, s_rend.color.g, s_rend.color.b, 0.5f);



		yield return new WaitForSeconds(seconds/3);



		s_rend.color = new Color(s_rend.color.r, s_rend.color.g, s_rend.color.b, 0f);

	}

}
