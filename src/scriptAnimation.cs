/*
 * Loops the ani sprites on ani_player's renderer every frame, using frame slot 0 and one shared
 * time accumulator. The jump, speed and collision members hold no logic in the shown code.
 */
using UnityEngine;

public class scriptAnimation : MonoBehaviour {

	public GameObject ani_player;
	public float speed;
	public float acceleration;
	public float jumpPower;

	public Sprite[] ani;

	private SpriteRenderer InstMYSPRITE;
	private Vector2 movement;
	private int[] frameIndex;			// 图片切换计数器

	private bool[] state;

	// 特定时间内过渡动画图片
	private float mDelta = 0;
	public int mFPS = 60;

	// Use this for initialization
	void Awake () {
		//Sprite renderer,获得此物体
		InstMYSPRITE = new SpriteRenderer();
		frameIndex = new int[20];
		state = new bool[20];
	}
	
	// Use this for initialization
	void Start () {
		InstMYSPRITE = ani_player.GetComponent<SpriteRenderer>();

		for (int i = 0; i < 20; i++) {	//初始化LIST
			frameIndex [i] = 0;
		}
	}

	void Update () {
		// Slot 0 with delay 4: at mFPS 60, a frame every 1/60*4 ≈ 0.067 s.
		ani_play (ani, 0, 4);
	}

	void FixedUpdate()
	{

	}

	void OnCollisionEnter2D(Collision2D collisionInfo)
	{

	}



	private void ani_play(Sprite[] AnimationNow, int ani_type, float delay)
	{
		//累计总和超过设定值，进入if语句，并消去累计总和
		mDelta += Time.deltaTime;

		float seconds = 1.0f/(mFPS)*delay;
		if (seconds < mDelta) {

			// Subtracting the interval keeps the overshoot, so the average rate holds though at
			// most one frame advances per call.
			mDelta = (seconds > 0) ? mDelta-seconds : 0; // 之前真正意义上执行动作的累计值清零

			// True即delay部分起作用，当delay越小动画越快，反之亦然。
			InstMYSPRITE.sprite=AnimationNow [frameIndex[ani_type]];		// 循环播放设置
			frameIndex [ani_type]++ ; 										// 动画集合编号序列

			if (frameIndex[ani_type] >= AnimationNow.Length)					// 动画循环

			{
				frameIndex [ani_type] = 0;

			}

		}

	}

	// 与上一个函数类似，仅没有delay参数，播放时将不受delay作用
	private void ani_play(Sprite[] AnimationNow, int ani_type)
	{
		// Variant with delay 1: a frame every 1/mFPS seconds.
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
}
