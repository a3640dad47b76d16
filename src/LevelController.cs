/*
 * Loads one named scene on demand and pauses or resumes one assigned component by toggling its
 * enabled flag.
 */
using System;
using UnityEngine;

[Serializable]
public partial class LevelController : MonoBehaviour
{
	// The component that STTop pauses and toRun resumes.
	public MonoBehaviour stop;

	public LevelController()
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
	}

	public void LoadNextLevel()
	{
		// Loading by name only works if that scene is included in the build settings.
		Application.LoadLevel("level3");
	}

	public void STTop()
	{
		stop.enabled = false;
	}

	public void toRun()
	{
		stop.enabled = true;
	}

	public void Main()
	{
	}
}
