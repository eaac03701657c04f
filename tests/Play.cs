using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test boots the game as the start does, with its own save file.</summary>
public abstract class Play : IDisposable
{
	protected readonly string save = Path.GetTempFileName();

	protected Play()
	{
		OpenFeintWrapper.instance = new OpenFeintWrapper();
		Game.Boot(save);
	}

	public void Dispose()
	{
		Engine.Boot(save);
		File.Delete(save);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Game.Run(c);
	}

	/// <summary>Skips the intro and waits for the main menu.</summary>
	protected static void Menu() { Do("key Escape", "wait 4"); }

	/// <summary>From the main menu into a running round, wave 1.</summary>
	protected static void Begin() { Menu(); Do("press Play", "wait 6"); }

	protected static string Shown { get { return string.Join("\n", Game.Show()); } }
	protected static TheGame Round { get { return TheGame.instance; } }
	protected static GameObject Find(string name) { return Engine.objects.Find(g => g.name == name); }

	protected static string Printed(Action action)
	{
		TextWriter out_ = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { action(); } finally { Console.SetOut(out_); }
		return w.ToString();
	}

	/// <summary>Flying birds that are not hit and can be hit, waiting for them to spawn.</summary>
	protected static Bird[] Targets(int count)
	{
		for (int i = 0; i != 300; i++)
		{
			Bird[] b = Engine.Live<Bird>().Where(x => x.collider.enabled && x.transform.parent.GetComponent<Kontener>() != null).Take(count).ToArray();
			if (b.Length == count) return b;
			Game.Wait(0.1f);
		}
		throw new Exception("no birds to shoot");
	}

	/// <summary>
	/// Drags from 400 200 to shoot up and to the left, then puts the birds (free ones, chosen once the
	/// arrow falls into view if asked) in the arrow's path, 6 units apart, and lets it fly into them.
	/// </summary>
	protected static Arrow Shoot(int count = 1, bool falling = false, Bird[] birds = null)
	{
		birds = birds ?? (falling ? null : Targets(count));
		Game.Drag(400, 200, falling ? 402 : 420, 150);
		Vector3 bow = Find("Pumpkin").transform.position + Vector3.forward;
		Arrow a = Engine.Live<Arrow>().OrderBy(x => (x.transform.position - bow).magnitude).First();
		while (falling && (a.rigidbody.velocity.y >= 0 || a.transform.position.y > 25)) Game.Wait(Engine.FrameTime);
		birds = birds ?? Targets(count);
		for (int i = 0; i != birds.Length; i++)
			birds[i].transform.position = a.transform.position + a.rigidbody.velocity.normalized * 6 * (i + 1);
		Game.Wait(0.2f);
		return a;
	}
}
