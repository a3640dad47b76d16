using UnityEngine;

/// <summary>
/// Types Text out a letter at a time while enabled and draws what is typed so far, so turning it
/// off hides the text.
/// </summary>
public class typewriting : MonoBehaviour {

	private float letterTime = 0.1f;	// seconds a letter
	private string text = "";
	private int typed;
	private float mDelta = 0;

	// A new Text starts again from its first letter.
	public string Text {
		get { return text; }
		set {
			text = value;
			typed = 0;
			mDelta = 0;
		}
	}

	void Update () {
		mDelta += Time.deltaTime;
		if (mDelta >= letterTime && typed < text.Length) {
			mDelta -= letterTime;
			typed++;
		}
	}

	void OnGUI () {
		GUI.Label (new Rect (20, 20, 600, 40), text.Substring (0, typed));
	}
}
