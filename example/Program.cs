// Plays Unity's part: builds the scenes, loads the intro (or the level named as an argument), then
// for each line of standard input, "KEYS SECONDS" (keys joined by +, or - for none), runs frames of
// 1/60 s with those keys held and prints what is shown: time, level, each visible object (name, x,
// y, sprite), the sounds playing and the text drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	public static void Main (string[] args) {
		Scenes.Register ();
		Host.Load (args.Length > 0 ? args [0] : "Intro");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			float seconds = 0;
			KeyCode[] keys = null;
			if (words.Length != 2 || !float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || (keys = Keys (words [0])) == null) {
				Console.Error.WriteLine ("cannot read: " + line);
				continue;
			}
			Play (seconds, keys);
			Console.WriteLine (Shown ());
		}
	}

	public static void Play (float seconds, params KeyCode[] keys) {
		for (int i = 0; i < Math.Round (seconds * 60); i++)
			Host.Frame (1f / 60, keys);
	}

	// The keys of "Space+Z", none for "-", null for a name that is no key.
	private static KeyCode[] Keys (string names) {
		if (names == "-")
			return new KeyCode[0];
		List<KeyCode> keys = new List<KeyCode> ();
		foreach (string name in names.Split ('+')) {
			KeyCode key;
			if (!Enum.TryParse (name, true, out key) || !Enum.IsDefined (key))
				return null;
			keys.Add (key);
		}
		return keys.ToArray ();
	}

	private static string Shown () {
		var seen = Host.objects.Where (o => o.activeSelf && o.GetComponent<Renderer> () != null && o.GetComponent<Renderer> ().enabled).Select (o => string.Format (CultureInfo.InvariantCulture, "{0} {1:0.00},{2:0.00} {3}",
			o.name, o.transform.position.x, o.transform.position.y, o.GetComponent<SpriteRenderer> () == null ? "mesh" : o.GetComponent<SpriteRenderer> ().sprite.name));
		var sounds = Host.objects.Where (o => o.GetComponent<AudioSource> () != null && o.GetComponent<AudioSource> ().isPlaying).Select (o => o.name);
		return string.Format (CultureInfo.InvariantCulture, "{0:0.00} {1} | {2} | sounds: {3} | text: {4}",
			Time.time, Application.loadedLevelName, string.Join (" | ", seen), string.Join (" ", sounds), string.Join (" ", GUI.drawn));
	}
}
