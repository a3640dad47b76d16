/*
 * One-shot countdown. timerReset arms it, and Update sends setEffect upward once, after endTime
 * seconds, unless paused.
 */
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour {

	private float timeNow;
	private float timeCount;
	private float endTime;
	private float pauseTime;

	private bool isEnd;
	private bool isPause;
	// Use this for initialization

	void Start () {

		timeCount = 0.0f;

		endTime = 0.0f;

		pauseTime = 0.0f;

		isEnd = true;

		isPause = false;

	}

	// Update is called once per frame
	void Update (){

		if (Time.time - timeCount > endTime && !isEnd && !isPause) {

			SendMessageUpwards("setEffect");

			isEnd = true;

		}

	}
	
	/// <summary>
	/// Coroutine that prints a count once a second for seconds ticks, then one more message after a
	/// further second.
	/// </summary>
	public IEnumerator DIOcount(float seconds)

	{

		float i = 0.0f;

		while (i < seconds)

		{

			yield return new WaitForSeconds(1);

			print(((int)i+1)+"秒过去");

			i = i + 1;

		}

		yield return new WaitForSeconds(1);

		print ("然后时间开始流动");

	}



	public void timerReset(float e_time)

	{

		timeCount = Time.time;

		isEnd = false;

		endTime = e_time;

	}



	public void timerPause()

	{

		isPause = true;

		// Stores the remaining time: endTime 10, paused 4 s after reset, gives 6. timerContinue
		// restarts the count from now with that 6.
		pauseTime = endTime - (Time.time - timeCount);

	}



	public void timerContinue()

	{

		isPause = false;

		timeCount = Time.time;

		endTime = pauseTime;

	}

}
