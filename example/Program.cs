using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game at MainMenu and drives it from typed commands, one a line: axis NAME VALUE,
/// down KEY, up KEY, wait SECONDS and show.
/// </summary>
public static class Program {

	public static void Main () {
		Scenes.Register ();
		Host.Load ("MainMenu");
		string shown = Host.Scene;
		Console.WriteLine ("scene " + shown);

		string line;
		while (!Host.Quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			float number = 0;
			KeyCode key = 0;
			if (words.Length == 0)
				continue;
			if (words[0] == "show" && words.Length == 1)
				Show ();
			else if (words[0] == "axis" && words.Length == 3 && Number (words[2], out number))
				Host.SetAxis (words[1], number);
			else if ((words[0] == "down" || words[0] == "up") && words.Length == 2 && Enum.TryParse (words[1], out key) && key.ToString () == words[1]) {
				if (words[0] == "down")
					Host.Press (key);
				else
					Host.Release (key);
			}
			else if (words[0] == "wait" && words.Length == 2 && Number (words[1], out number)) {
				// Frames of 1/60 s, stopping at Application.Quit
				for (int frame = 0; frame < Math.Round (number * 60) && !Host.Quit; frame++) {
					Host.Frame ();
					if (Host.Scene != shown) {
						shown = Host.Scene;
						Console.WriteLine ("scene " + shown);
					}
				}
			}
			else
				Console.WriteLine ("unknown: " + line);
		}
		if (Host.Quit)
			Console.WriteLine ("quit");
	}

	static bool Number (string word, out float number) {
		return float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
	}

	// A line an object: name, tag, position, and its sprite's name, colour and text, angle, scale,
	// sorting order and music time where it has them
	static void Show () {
		foreach (GameObject gameObject in Host.Objects) {
			Vector3 position = gameObject.transform.position;
			string line = gameObject.name + " " + gameObject.tag + " (" + Format (position.x) + ", " + Format (position.y) + ")";
			SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer> ();
			if (sprite != null && sprite.sprite != null)
				line += " sprite " + sprite.sprite.name;
			if (sprite != null)
				line += " colour (" + Format (sprite.color.r) + ", " + Format (sprite.color.g) + ", " + Format (sprite.color.b) + ", " + Format (sprite.color.a) + ")";
			GUIText text = gameObject.GetComponent<GUIText> ();
			if (text != null)
				line += " text \"" + (text.text ?? "").Replace ("\n", "\\n") + "\"";
			// Angle as 0 to under 360, as it reads once rounded
			float angle = ((float)Math.Round (gameObject.transform.eulerAngles.z, 2) % 360 + 360) % 360;
			if (angle != 0)
				line += " angle " + Format (angle);
			Vector3 scale = gameObject.transform.localScale;
			if (scale.x != 1 || scale.y != 1)
				line += " scale " + Format (scale.x) + " " + Format (scale.y);
			Renderer renderer = gameObject.GetComponent<Renderer> ();
			if (renderer != null && renderer.sortingOrder != 0)
				line += " order " + renderer.sortingOrder;
			AudioSource audio = gameObject.GetComponent<AudioSource> ();
			if (audio != null)
				line += " time " + Format (audio.time);
			Console.WriteLine (line);
		}
	}

	static string Format (float value) {
		return value.ToString ("0.##", CultureInfo.InvariantCulture);
	}
}
