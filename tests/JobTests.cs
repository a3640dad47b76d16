// One test a job, through the example's scenes as the stand-in of Unity runs them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is static, as the engine's is.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from Host.Load, which drops the old objects, routines and touches. Time.time
/// keeps running from test to test, so every timing here counts from the frames played.
/// </summary>
public class JobTests {

	// Counts its frames and the setEffect messages that reach it.
	public class Receiver : MonoBehaviour {
		public int updates;
		public int effects;

		void Update () {
			updates++;
		}

		void setEffect () {
			effects++;
		}
	}

	private static void Play (float seconds, params KeyCode[] keys) {
		// Runs frames of 1/60 s, rounded: 0.1 s is 6 frames and 7.5 s is 450.
		Program.Play (seconds, keys);
	}

	// Loads the scene and runs its first frame; returns the hero, if it has one.
	private static GameObject Load (string scene) {
		Scenes.Register ();
		Host.Load (scene);
		// Awake and Start run only inside a frame, so this one frame sets the scripts up before
		// any assertion.
		Play (1f / 60);
		return GameObject.Find ("player");
	}

	private static T Get<T> (string name) where T : Component {
		// Find skips inactive objects and gives null for an unknown name, so this throws in either
		// case.
		return GameObject.Find (name).GetComponent<T> ();
	}

	private static string Sprite (string name) {
		return Get<SpriteRenderer> (name).sprite.name;
	}

	private static string Text () {
		return string.Join (" ", GUI.drawn);
	}

	[Fact]
	public void IntroPlaysThroughToLevel1 () {
		Load ("Intro");
		GameControl game = Get<GameControl> ("GameControl");
		Assert.True (Get<AudioSource> ("hansheng").isPlaying);
		Play (0.1f, KeyCode.X);
		Assert.Equal ("sence2", Sprite ("sence_play"));
		Assert.True (Get<AudioSource> ("naoling").isPlaying);
		Play (7.5f);
		Assert.Equal ("sence3", Sprite ("sence_play"));
		Assert.False (Get<AudioSource> ("hansheng").isPlaying);
		Play (0.1f, KeyCode.X);
		Play (8);
		Assert.Equal ("sence4", Sprite ("sence_play"));
		Assert.True (Get<AudioSource> ("roudong").isPlaying);
		Play (0.1f, KeyCode.R);
		Play (2);
		Assert.Equal ("What’s this?", Text ());
		Assert.Equal ("sence4", Sprite ("sence_play"));
		Assert.False (game.ButtonR.activeSelf);
		Play (1);
		Assert.True (game.ButtonR.activeSelf);
		// R at once: the first text's hide timer must not cut the second text short.
		Play (0.1f, KeyCode.R);
		Assert.Equal ("sence5", Sprite ("sence_play"));
		Play (1.5f);
		// The drawn text is the expected start here and the sentence is the actual value. So this
		// checks that what has been typed so far begins the sentence.
		Assert.StartsWith (Text (), "I must be out of my skull. What shall I do?");
		Assert.InRange (Text ().Length, 2, 8);
		Play (1);
		// typewriting adds one letter per 0.1 s, so one more second adds 10 letters: 2 to 8
		// becomes 12 to 18.
		Assert.InRange (Text ().Length, 12, 18);
		Play (6);
		Assert.Equal ("sence6", Sprite ("sence_play"));
		Play (3);
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void SpaceWalksBlindWhilePowerLasts () {
		GameObject player = Load ("Level1");
		// At 30 frames a second he walks as far in a second as at 60.
		for (int i = 0; i < 30; i++)
			Host.Frame (1f / 30, KeyCode.Space);
		Assert.Equal (3, player.transform.position.x, 1);
		Assert.True (Get<AudioSource> ("jiaobu").isPlaying);
		Assert.False (Get<SpriteRenderer> ("cloud").enabled || Get<BoxCollider2D> ("cloud").enabled);
		Assert.False (Get<MeshRenderer> ("fakeGround").enabled || Get<BoxCollider2D> ("fakeGround").enabled);
		Assert.False (Get<SpriteRenderer> ("spike").enabled || Get<BoxCollider2D> ("spike").enabled);
		Assert.True (Get<BoxCollider2D> ("bridge").enabled && Get<BoxCollider2D> ("hiddenGround").enabled);
		Play (0.5f);
		Assert.True (Get<SpriteRenderer> ("cloud").enabled && Get<BoxCollider2D> ("spike").enabled && Get<MeshRenderer> ("fakeGround").enabled);
		Assert.False (Get<BoxCollider2D> ("bridge").enabled || Get<AudioSource> ("jiaobu").isPlaying);
		// 2.5 of the 3 seconds of power are back: they run out, then Space waits for a fifth of it.
		Play (2.7f, KeyCode.Space);
		float x = player.transform.position.x;
		// From x 3, 2.5 s of power at speed 3 adds 7.5, which gives about 10.5.
		Assert.InRange (x, 10.4f, 10.6f);
		Play (0.2f, KeyCode.Space);
		Assert.Equal (x, player.transform.position.x);
		Play (0.5f, KeyCode.Space);
		Assert.True (player.transform.position.x > x);
	}

	[Fact]
	public void ZTurnsHimOnlyWithEyesOpen () {
		GameObject player = Load ("Level1");
		Play (0.1f, KeyCode.Space, KeyCode.Z);
		Play (0.5f, KeyCode.Space);
		float x = player.transform.position.x;
		Assert.True (x > 0);
		// Releases Space first, so Z then comes with no other key held.
		Play (0.1f);
		Play (0.1f, KeyCode.Z);
		Play (0.5f, KeyCode.Space);
		Assert.True (player.transform.position.x < x);
	}

	[Fact]
	public void OpeningHisEyesInTheSpikeKillsHimAndRRestarts () {
		GameObject player = Load ("Level1");
		Play (1, KeyCode.Space);
		// R pressed halfway, with no death, leaves the same player object, so the level was not
		// reloaded.
		Play (0.1f, KeyCode.R);
		Assert.Same (player, GameObject.Find ("player"));
		Play (1, KeyCode.Space);
		Play (1);
		Assert.Equal ("die4", Sprite ("player"));
		Play (1, KeyCode.Space);
		// Each walked second adds 3, so he died at the spike at x 6, and Space no longer moves
		// him.
		Assert.Equal (6, player.transform.position.x, 1);
		Play (0.1f, KeyCode.R);
		Assert.Equal ("Level1", Application.loadedLevelName);
		// R after the death reloads Level1 at the end of the frame, so a new player stands at x 0.
		Assert.Equal (0, GameObject.Find ("player").transform.position.x);
	}

	[Fact]
	public void DoorsLoadTheirLevels () {
		Load ("Level1").transform.position = new Vector3 (18, 0, 0);
		// One second at speed 3 takes him from 18 past the door at 20; the two boxes meet while x
		// is between 19 and 21. Level3 has no registered scene, so it loads empty.
		Play (1, KeyCode.Space);
		Assert.Equal ("Level3", Application.loadedLevelName);
		Load ("Level1").transform.position = new Vector3 (18, 0, 0);
		GameObject.Find ("door").name = "Door";
		Play (1, KeyCode.Space);
		Assert.Equal ("theme", Application.loadedLevelName);
	}

	[Fact]
	public void DropTrapFallsOnceHeIsBeneathWithEyesOpenAndStopsOnGround () {
		GameObject player = Load ("Level1");
		Transform rock = GameObject.Find ("rock").transform;
		player.transform.position = new Vector3 (11, 0, 0);
		Play (0.3f, KeyCode.Space);
		Assert.Equal (4, rock.position.y);
		// One frame with Space released opens his eyes under the rock. The rock then keeps falling
		// even though Space is held again.
		Play (1f / 60);
		Play (0.6f, KeyCode.Space);
		Assert.True (rock.position.y < 4);
		Play (2);
		// At 3 units a second the rock moves 0.05 a frame. Its box first overlaps the ground's
		// once y is below 0, so it ends up less than one step under 0.
		Assert.InRange (rock.position.y, -0.1f, 0);
		Assert.StartsWith ("stand", Sprite ("player"));
	}

	[Fact]
	public void FollowerComesOnSpaceReleaseHowlsOnceAndVanishesFarAway () {
		GameObject player = Load ("Level1");
		GameObject creature = GameObject.Find ("creature");
		creature.GetComponent<follow> ().prob = 100;
		SpriteRenderer shown = creature.GetComponent<SpriteRenderer> ();
		AudioSource howl = Get<AudioSource> ("haojiao");
		// Each pass holds Space for one frame and releases it the next, giving up to 100 releases.
		for (int i = 0; i < 100 && !shown.enabled; i++) {
			Play (1f / 60, KeyCode.Space);
			Play (1f / 60);
		}
		Assert.True (Math.Abs (creature.transform.position.x - player.transform.position.x) > 4);
		Assert.True (howl.isPlaying);
		// Stopped by hand, so the last assertion shows the howl was not played again, rather than
		// that it ran out.
		howl.Stop ();
		float x = creature.transform.position.x;
		Play (0.5f);
		Assert.NotEqual (x, creature.transform.position.x);
		// Moving the hero 40 units left puts him far from the creature, which must then be hidden
		// within one frame.
		player.transform.position = new Vector3 (-40, 0, 0);
		Play (1f / 60);
		Assert.False (shown.enabled);
		for (int i = 0; i < 100 && !shown.enabled; i++) {
			Play (1f / 60, KeyCode.Space);
			Play (1f / 60);
		}
		Assert.True (shown.enabled);
		Assert.False (howl.isPlaying);
	}

	[Fact]
	public void SpriteLoopStepsThroughItsSpritesAndStartsAgain () {
		Load ("Level1");
		List<string> seen = new List<string> { Sprite ("torch") };
		for (int i = 0; i < 60; i++) {
			Play (1f / 60);
			if (seen [seen.Count - 1] != Sprite ("torch"))
				seen.Add (Sprite ("torch"));
		}
		Assert.Equal (new[] { "torch1", "torch2", "torch3", "torch1", "torch2" }, seen.GetRange (0, 5));
	}

	[Fact]
	public void TimerSendsSetEffectUpwardsAfterItsTimeLessThePause () {
		// timer has no registered scene, so it loads empty and the objects are made here.
		Host.Load ("timer");
		Receiver parent = new GameObject ("parent").AddComponent<Receiver> ();
		GameObject child = new GameObject ("child");
		// The parent link lets SendMessageUpwards from the child reach the Receiver, and Call
		// finds the private setEffect by reflection.
		child.transform.parent = parent.transform;
		Timer timer = child.AddComponent<Timer> ();
		Play (1f / 60);
		timer.timerReset (1);
		Play (0.5f);
		timer.timerPause ();
		Play (1);
		timer.timerContinue ();
		Play (0.4f);
		// Counted time is 0.5 + 0.4 = 0.9 s, with the paused second left out, so it is still short
		// of the 1 s set.
		Assert.Equal (0, parent.effects);
		Play (0.2f);
		// 0.2 s more makes 1.1 s, which gives exactly one effect and no more afterwards.
		Assert.Equal (1, parent.effects);
		Play (1);
		Assert.Equal (1, parent.effects);

		TextWriter console = Console.Out;
		// Debug.Log writes to Console.Out, so the print output is captured here, and Out is put
		// back before the assertion.
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		timer.StartCoroutine (timer.DIOcount (2));
		Play (3.1f);
		Console.SetOut (console);
		Assert.Equal (new[] { "1秒过去", "2秒过去", "然后时间开始流动" }, log.ToString ().Split (Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void LevelControllerLoadsLevel3AndPausesStop () {
		Host.Load ("buttons");
		Receiver paused = new GameObject ("paused").AddComponent<Receiver> ();
		LevelController level = new GameObject ("level").AddComponent<LevelController> ();
		level.stop = paused;
		Play (0.1f);
		level.STTop ();
		int updates = paused.updates;
		Play (0.1f);
		// Host calls Update only on enabled scripts of active objects, so an unchanged count means
		// STTop switched paused off.
		Assert.Equal (updates, paused.updates);
		level.toRun ();
		Play (0.1f);
		Assert.True (paused.updates > updates);
		level.LoadNextLevel ();
		// LoadLevel only sets pending, so the level changes at the end of this frame.
		Play (1f / 60);
		Assert.Equal ("level3", Application.loadedLevelName);
	}
}
