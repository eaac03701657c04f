/*
 * Drives the game in place of a player: Boot starts the engine, registers the scenes and loads the
 * intro, and Run turns each command line into a call to Wait, Press, Tap, Drag, Escape or Show.
 * The input helpers set pointer or key state on the Engine and then step frames through Frame,
 * which stops stepping once the engine has quit. Show reports as text lines what the cameras can
 * see.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part for a player: registers the scenes, loads "Intro" and runs frames on the
/// commands of design.md (wait, press, tap, drag, key Escape, show).
/// </summary>
public static class Game
{
	public static void Boot(string prefsPath)
	{
		Engine.Boot(prefsPath);
		Engine.scenes["Intro"] = Scenes.Intro;
		Engine.scenes["Bird Game"] = Scenes.BirdGame;
		Application.LoadLevel("Intro");
	}

	/// <summary>Runs one command line; what it prints goes to standard output.</summary>
	public static void Run(string line)
	{
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Every word after the first is parsed as an invariant-culture float, with NaN for a word
		// that is not a number, so "tap 10 x" still passes two values.
		float[] n = w.Skip(1).Select(s => float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		if (w.Length == 0) return;
		else if (w[0] == "wait" && n.Length == 1) Wait(n[0]);
		else if (w[0] == "press" && w.Length == 2 && Enum.TryParse(w[1], out Button.eButtonID id)) Press(id);
		else if (w[0] == "tap" && n.Length == 2) Tap(n[0], n[1]);
		else if (w[0] == "drag" && n.Length == 4) Drag(n[0], n[1], n[2], n[3]);
		else if (w[0] == "key" && w.Length == 2 && w[1] == "Escape") Escape();
		else if (w[0] == "show") foreach (string s in Show()) Console.WriteLine(s);
		else Console.WriteLine("commands: wait S | press ID | tap X Y | drag X1 Y1 X2 Y2 | key Escape | show");
	}

	static void Frame()
	{
		// After quitting, commands still run but step no frames.
		if (!Engine.quit) Engine.Frame();
	}

	public static void Wait(float seconds)
	{
		// Seconds over the frame time, rounded, gives the frame count, so zero or negative seconds
		// step no frame.
		for (int i = Mathf.RoundToInt(seconds / Engine.FrameTime); i > 0; i--) Frame();
	}

	public static void Press(Button.eButtonID id)
	{
		// Only a button of that ID that some camera sees is tapped, the first one found.
		foreach (Button b in Engine.Live<Button>())
		{
			Camera c = Camera.Seeing(b.transform.position);
			if (b.ID == id && c != null)
			{
				Vector3 p = c.WorldToScreenPoint(b.transform.position);
				Tap(p.x, p.y);
				return;
			}
		}
		Console.WriteLine("no " + id + " button on the screen");
	}

	public static void Tap(float x, float y)
	{
		// The press and the release each get a frame of their own.
		Engine.Pointer(x, y, true);
		Frame();
		Engine.Pointer(x, y, false);
		Frame();
	}

	/// <summary>Pointer down at the start, moved to the end over 10 frames, then released there.</summary>
	public static void Drag(float x1, float y1, float x2, float y2)
	{
		// Eleven held frames: from 400 200 to 420 150 each step moves 2 in x and -5 in y, ending
		// on the end point.
		for (int i = 0; i <= 10; i++)
		{
			Engine.Pointer(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10, true);
			Frame();
		}
		Engine.Pointer(x2, y2, false);
		Frame();
	}

	public static void Escape()
	{
		Engine.KeyUp(KeyCode.Escape);
		Frame();
	}

	/// <summary>Every on-screen text and button, and each other visible object, at its screen pixel.</summary>
	public static List<string> Show()
	{
		var lines = new List<string>();
		foreach (Transform t in Engine.Live<Transform>())
		{
			GameObject g = t.gameObject;
			Camera c = Camera.Seeing(t.position);
			if (c == null) continue;
			Vector3 p = c.WorldToScreenPoint(t.position);
			string at = string.Format(" at {0:0} {1:0}", p.x, p.y);
			TextMesh text = g.GetComponent<TextMesh>();
			Button button = g.GetComponent<Button>();
			Renderer r = g.renderer;
			ParticleEmitter e = g.particleEmitter;
			// Text wins over a button, a button over an enabled renderer, and a renderer over
			// particles; an object with none of these is left out.
			if (text != null && text.text != "") lines.Add("\"" + text.text + "\"" + at);
			else if (button != null) lines.Add("[" + button.ID + "]" + at);
			else if (r != null && r.enabled)
			{
				Texture tex = r.material.GetTexture("_MainTex");
				float alpha = r.material.GetColor("_Color").a;
				lines.Add(g.name + at + (tex != null ? ", " + tex.name : "") + (alpha < 1 ? string.Format(", alpha {0:0.00}", alpha) : ""));
			}
			else if (e != null && e.particleCount > 0) lines.Add(g.name + at + ", " + e.particleCount + " particles");
		}
		// GUI labels come after all objects.
		lines.AddRange(GUI.labels);
		return lines;
	}
}
