// The scenes that the scripts expect, built in code in build order as the editor would hold them:
// objects, tags, placeholder sprites and sounds, and the inspector values.
using System.Linq;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Intro is registered before Level1, so their build indexes are 0 and 1. AddScene keeps a
	/// name's first place, so calling this again, as each test's Load does, only puts back the same
	/// builders.
	/// </summary>
	public static void Register () {
		Host.AddScene ("Intro", Intro);
		Host.AddScene ("Level1", Level1);
	}

	private static void Intro () {
		GameObject sence = Make ("sence_play", 0, 0, "sence1");
		sence.AddComponent<Animator> ();
		GameObject buttonR = Make ("ButtonR", 0, -4, "ButtonR");
		// Frame, Shown and GameObject.Find all skip inactive objects, so ButtonR is handed to
		// GameControl below by reference rather than looked up.
		buttonR.SetActive (false);
		GameObject control = new GameObject ("GameControl");
		// While disabled, Host calls neither its Update nor its OnGUI, so no text is drawn until
		// it is turned on.
		control.AddComponent<typewriting> ().enabled = false;
		GameControl game = control.AddComponent<GameControl> ();
		game.hansheng = Sound ("hansheng");
		game.naoling = Sound ("naoling");
		game.painaoling = Sound ("painaoling");
		game.roudong = Sound ("roudong");
		game.gazhi = Sound ("gazhi");
		game.posui = Sound ("posui");
		game.chuanxi = Sound ("chuanxi");
		game.paobu = Sound ("paobu");
		game.xintiao = Sound ("xintiao");
		game.sence2 = new Sprite ("sence2");
		game.sence3 = new Sprite ("sence3");
		game.sence4 = new Sprite ("sence4");
		game.sence5 = new Sprite ("sence5");
		game.sence6 = new Sprite ("sence6");
		game.ButtonR = buttonR;
	}

	// Laid out along x: the hero walks right from 0 past each piece to the door.
	private static void Level1 () {
		GameObject player = Make ("player", 0, 0, "stand1");
		Controller hero = player.AddComponent<Controller> ();
		hero.player = player;
		hero.stand = Sprites ("stand", 2);
		hero.rightWalk = Sprites ("walk", 4);
		hero.die = Sprites ("die", 5);
		hero.speed = 3;
		hero.maxPower = 3;
		hero.p_recover = 1;
		hero.jiaobu = Sound ("jiaobu");

		// With no sprite and no renderer, the ground is never printed. Its box is its 200 by 10
		// scale about (50, -5.5), so its top is at y -0.5. Overlap is strict, so a 1-unit box at y
		// 0 just misses it: (0 + 5.5) × 2 = 11 is not less than 1 + 10. A box meets it only once
		// its centre drops below 0.
		Make ("ground", 50, -5.5f, null).transform.localScale = new Vector3 (200, 10, 1);
		GameObject torch = Make ("torch", 1, 2, "torch1");
		scriptAnimation loop = torch.AddComponent<scriptAnimation> ();
		loop.ani_player = torch;
		loop.ani = Sprites ("torch", 3);
		Make ("cloud", 3, 1.5f, "cloud").tag = "unsafe";
		Make ("bridge", 4, 1.5f, "bridge").tag = "safe";
		Make ("spike", 6, 0, "spike").tag = "trap";
		GameObject fakeGround = Make ("fakeGround", 8, -1, null);
		fakeGround.tag = "unsafeGround";
		// With no SpriteRenderer, Shown prints mesh in place of a sprite name.
		fakeGround.AddComponent<MeshRenderer> ();
		GameObject hiddenGround = Make ("hiddenGround", 9, -1, null);
		hiddenGround.tag = "safeGround";
		hiddenGround.AddComponent<MeshRenderer> ();

		GameObject rock = Make ("rock", 12, 4, "rock");
		rock.tag = "trap";
		dropTrap drop = rock.AddComponent<dropTrap> ();
		drop.target = player;
		drop.speed = -3;

		follow creature = Make ("creature", -20, 0, "creature").AddComponent<follow> ();
		creature.haojiao = Sound ("haojiao");
		creature.target = player;
		creature.mapLength = 20;
		creature.prob = 30;
		creature.speed = 1.2f;

		Make ("door", 20, 0, "door");
	}

	// An object at x, y with a box collider and, if a sprite is named, a sprite.
	private static GameObject Make (string name, float x, float y, string sprite) {
		// The GameObject constructor adds the object to Host.objects, so the builders must run
		// from Host.Load, after it has replaced that list.
		GameObject made = new GameObject (name);
		made.transform.position = new Vector3 (x, y, 0);
		if (sprite != null)
			made.AddComponent<SpriteRenderer> ().sprite = new Sprite (sprite);
		made.AddComponent<BoxCollider2D> ();
		return made;
	}

	private static Sprite[] Sprites (string name, int count) {
		// Names are numbered from 1: Sprites ("walk", 4) gives walk1 to walk4.
		return Enumerable.Range (1, count).Select (i => new Sprite (name + i)).ToArray ();
	}

	private static AudioSource Sound (string name) {
		// Each sound is an object of its own with no box or renderer, so it shows only in the
		// sounds list, under its name.
		return new GameObject (name).AddComponent<AudioSource> ();
	}
}
