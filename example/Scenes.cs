/*
 * Builds each scene by hand from small helpers, each of which makes a GameObject, parents and
 * places it, and adds one component with its settings. The helpers return that component or
 * object, so it can be wired straight into the scripts' public fields. Intro makes one
 * orthographic camera with a logo, a black fader, a loading sign, a hidden prompt and a jingle.
 * BirdGame sets gravity and then builds the cameras, the controller with its emitters, sounds,
 * objectives and waves, the sky and the birds, and the pumpkin archer. It builds the menus last,
 * through BuildMenus. Objects flagged prefab are templates that are handed to Kontener pools and
 * to scripts.
 */
using UnityEngine;

/// <summary>
/// Builds the game's two scenes from the real components, with the inspector values that the
/// scripts read. The game world lies around z = 0 under the main camera; the menus lie far above
/// it, under the GUI camera.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The parent is set before localPosition, so x, y and z are measured from the parent. With a
	/// null parent the object is a root, and its local position is its world position.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A null texture leaves the material without _MainTex; the faders and button highlights use
	/// such quads. The cameras sit at negative z, so a smaller z puts a quad nearer the camera: the
	/// intro Fader at z -1 lies in front of the Logo at 0.
	/// </summary>
	static Renderer Quad(string name, GameObject parent, float x, float y, string texture = null, float z = 0)
	{
		Renderer r = Obj(name, parent, x, y, z).AddComponent<Renderer>();
		if (texture != null) r.material.SetTexture("_MainTex", new Texture2D(texture));
		return r;
	}

	static TextMesh Text(GameObject parent, float x, float y, string text)
	{
		TextMesh t = Obj("Text", parent, x, y).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static AudioSource Sound(string name, GameObject parent, float length = 1, bool playOnAwake = false)
	{
		// A null name with a parent adds the source to the parent itself: Sound(null, world, 0.3f)
		// puts it on "Game". Any other call makes a new object at the parent's origin, or at the
		// world origin when the parent is null.
		AudioSource a = (parent != null && name == null ? parent : Obj(name, parent, 0, 0)).AddComponent<AudioSource>();
		a.clipLength = length;
		a.playOnAwake = playOnAwake;
		return a;
	}

	static ParticleEmitter Emitter(string name, GameObject parent, float x, float y, float count)
	{
		ParticleEmitter e = Obj(name, parent, x, y).AddComponent<ParticleEmitter>();
		// Setting min and max to the same value makes every burst the same size: the feather
		// emitters give 12 particles each time.
		e.minEmission = e.maxEmission = count;
		return e;
	}

	/// <summary>
	/// The names run from "name 0" to "name count-1": Textures("hero", 5) gives "hero 0" to "hero
	/// 4". A count of 0 gives an empty array.
	/// </summary>
	static Texture2D[] Textures(string name, int count)
	{
		var t = new Texture2D[count];
		for (int i = 0; i != count; i++) t[i] = new Texture2D(name + " " + i);
		return t;
	}

	static GameObject Panel(string name, GameObject parent, MenuAnim.eKierunek from)
	{
		GameObject g = Obj(name, parent, 0, 0);
		g.AddComponent<MenuAnim>().Kierunek = from;
		return g;
	}

	/// <summary>
	/// The caption goes one unit above the popup's origin. Popups that show a name add a second
	/// text at the origin.
	/// </summary>
	static GameObject Popup(string name, GameObject parent, float y, PopupAnim.eKierunek from, string text)
	{
		GameObject g = Obj(name, parent, 0, y);
		PopupAnim p = g.AddComponent<PopupAnim>();
		p.Kierunek = from;
		p.ExtraDelay = 30;
		Text(g, 0, 1, text);
		return g;
	}

	static void AddButton(Button.eButtonID id, GameObject parent, float x, float y)
	{
		GameObject g = Obj(id.ToString(), parent, x, y);
		Button b = g.AddComponent<Button>();
		b.ID = id;
		// The button is hit-tested as a 4 by 1.6 box. The highlight quad sits 0.1 in front of the
		// button and starts switched off.
		g.AddComponent<Collider>().size = new Vector3(4, 1.6f, 2);
		b.Podswietlenie = Quad("Highlight", g, 0, 0, null, -0.1f).gameObject;
		b.Podswietlenie.active = false;
	}

	static Camera AddCamera(string name, float x, float y, float z)
	{
		Camera c = Obj(name, null, x, y, z).AddComponent<Camera>();
		// Every camera made here is tagged MainCamera. BirdGame retags the GUI camera so that
		// Camera.main picks the game camera.
		c.gameObject.tag = "MainCamera";
		return c;
	}

	static void Fade(Renderer fader)
	{
		// Color.black has alpha 1, so the fader starts as an opaque black cover over everything
		// behind it.
		fader.material.SetColor("_Color", Color.black);
	}

	public static void Intro()
	{
		Camera c = AddCamera("Camera", 0, 0, -10);
		c.orthographic = true;
		// An orthographic size of 10 shows y from -10 to 10. That puts the Logo (y 2), the prompt
		// (y -6) and the Loading sign (y -8) on screen.
		c.orthographicSize = 10;
		global::Intro intro = Obj("Intro", null, 0, 0).AddComponent<global::Intro>();
		Quad("Logo", null, 0, 2, "logo");
		intro.Fader = Quad("Fader", null, 0, 0, null, -1);
		Fade(intro.Fader);
		intro.Loading = Quad("Loading", null, 0, -8, "loading");
		intro.TapToBegin = Text(null, 0, -6, "tap to begin").gameObject;
		intro.TapToBegin.active = false;
		// The jingle plays on awake and is set to 14 s long.
		intro.Dzingiel = Sound("Jingle", null, 14, true).gameObject;
	}

	public static void BirdGame()
	{
		Physics.gravity = new Vector3(0, -100, 0);
		// The game camera is perspective with the default 60° field of view. At z 0, 41 units
		// away, it sees about 41 × tan 30° ≈ 23.7 units above and below y 10. That is roughly y
		// -13.7 to 33.7, far below the GUI at y 1000.
		Camera game_camera = AddCamera("Main Camera", 0, 10, -41);
		// The GUI root and the GUI camera share y 1000. Menu coordinates are therefore relative to
		// the centre of that camera's view, which runs 10 units up and down.
		GameObject gui = Obj("GUI", null, 0, 1000);
		Camera gui_camera = AddCamera("GUI Camera", 0, 1000, -10);
		// Without this retag, two cameras would carry the MainCamera tag.
		gui_camera.gameObject.tag = "Untagged";
		gui_camera.orthographic = true;
		gui_camera.orthographicSize = 10;
		QualityControl quality = Obj("Quality", null, 0, 0).AddComponent<QualityControl>();
		quality.GameCamera = game_camera;
		quality.GUICamera = gui_camera;
		Obj("Save", null, 0, 0).AddComponent<SaveGame>();

		// The controller and its effects.
		GameObject world = Obj("Game", null, 0, 0);
		TheGame game = world.AddComponent<TheGame>();
		Sound(null, world, 0.3f);
		game.MainAnim = world.AddComponent<Animation>();
		game.ModificatorMaxProcent = 0.5f;
		game.ModificatorStep = 0.1f;
		// There are six feather emitters, one for each of the six bird kinds, whose PioraID runs 0
		// to 5 below. Each has a particle animator and a child "Combo" emitter that gives one
		// particle per burst.
		game.HityPtaka = new ParticleEmitter[6];
		for (int i = 0; i != 6; i++)
		{
			game.HityPtaka[i] = Emitter("Feathers " + i, world, 0, 0, 12);
			game.HityPtaka[i].gameObject.AddComponent<CustomParticleAnimator>();
			Emitter("Combo " + i, game.HityPtaka[i].gameObject, 0, 0, 1);
		}
		// Two fire emitters sit at x ±3, y -8, with 40 particles each. ProcentOrginalu is set to
		// 50 on both.
		game.Fever = new ParticleEmitter[] { Emitter("Fever Fire", world, -3, -8, 40), Emitter("Fever Fire", world, 3, -8, 40) };
		foreach (ParticleEmitter e in game.Fever) e.gameObject.AddComponent<ParticleDeatilsLevel>().ProcentOrginalu = 50;
		// The three skewer emitters are named 2 to 4 and give 20, 30 and 40 particles, ten more
		// for each step.
		game.Kebaby = new ParticleEmitter[] { Emitter("Skewer 2", world, 0, 0, 20), Emitter("Skewer 3", world, 0, 0, 30), Emitter("Skewer 4", world, 0, 0, 40) };
		game.MsxDay = Sound("Day Music", world, 60).gameObject;
		game.MsxNight = Sound("Night Music", world, 60).gameObject;
		// Keys: the volume stays 0 up to 0.7, rises to 1 at 0.85 and stays at 1 to the end.
		game.DayNightVolume = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 0), new Keyframe(0.85f, 1), new Keyframe(1, 1));
		game.FeverAudio = Sound("Fever Sound", world, 2).gameObject;
		game.Rooster = Sound("Rooster", world, 2).gameObject;
		game.DogSound = Sound("Dog", world, 2).gameObject;
		// Five levels with score multipliers 1 to 5. Each level has three objective texts.
		game.Objectives = new sObjective[] {
			Level("Shoot 50 birds", "Shoot 10 birds in a row", "Hit 3 birds with a falling arrow", 1),
			Level("Score 20000 points", "Shoot 20 birds in a row", "Hit 30 birds with a falling arrow", 2),
			Level("Shoot 5 eagles", "Hit 4 birds with one arrow", "Start the fever 5 times", 3),
			Level("Score 100000 points", "Shoot 50 birds in a row", "Stay in fever for 20 s", 4),
			Level("Score 300000 points", "Skewer two birds on 10 arrows in a row", "Start the fever 10 times", 5),
		};

		// The sky, the scenery and the birds.
		GameObject sky = Quad("Sky", null, 0, 10, null, 60).gameObject;
		// SkyGradient gets a mesh of 121 vertices. Its four colours are weighted at 0, 0.3, 0.6
		// and 1, in rising order.
		sky.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertexCount = 121 };
		SkyGradient gradient = sky.AddComponent<SkyGradient>();
		gradient.Kolor0 = new Color(0.1f, 0.1f, 0.3f); gradient.Kolor1 = new Color(0.9f, 0.5f, 0.3f);
		gradient.Kolor2 = new Color(0.5f, 0.7f, 1f); gradient.Kolor3 = new Color(0.3f, 0.5f, 0.9f);
		gradient.Waga0 = 0; gradient.Waga1 = 0.3f; gradient.Waga2 = 0.6f; gradient.Waga3 = 1;
		// Triples of x, y and speed: (-20, 26, 1.5), (5, 30, -1) and (25, 22, 2). The length must
		// stay a multiple of three, or clouds[i + 1] runs past the end.
		float[] clouds = { -20, 26, 1.5f, 5, 30, -1, 25, 22, 2 };
		for (int i = 0; i != clouds.Length; i += 3)
			Quad("Cloud", null, clouds[i], clouds[i + 1], "cloud", 20).gameObject.AddComponent<ChmuraMover>().Speed = clouds[i + 2];
		// The trees sit at z 5, behind the birds' plane and in front of the clouds (z 20) and the
		// sky (z 60).
		Quad("Trees", null, 0, -11, "trees", 5).gameObject.AddComponent<SkalaDekoracji>();

		string[] birds = { "Sparrow", "Pigeon", "Crow", "Duck", "Goose", "Eagle" };
		var flocks = new Kontener[6];
		for (int i = 0; i != 6; i++)
		{
			// Example: for i = 2 (Crow), MinY is 8, MaxY 26, speed 0.16 to 0.24 and 20 points. The
			// Eagle (i = 5) gets 50 points instead of 35.
			Renderer r = Quad(birds[i], null, 0, 0, birds[i].ToLower());
			// Each bird is a template. Its Kontener is given the template and holds 6 elements.
			r.gameObject.prefab = true;
			Bird b = r.gameObject.AddComponent<Bird>();
			b.BirdID = b.PioraID = i;
			b.MinY = 6 + i; b.MaxY = 24 + i;
			b.SpeedMin = 0.1f + 0.03f * i; b.SpeedMax = b.SpeedMin + 0.08f;
			b.Punkty = i == 5 ? 50 : 10 + 5 * i;
			b.TimerZmianyWysokosci = 4; b.DeltaZmianyWysokosci = 3;
			// The bird collider is a 3 by 2.5 box, 4 deep.
			r.gameObject.AddComponent<Collider>().size = new Vector3(3, 2.5f, 4);
			Sound(null, r.gameObject, 0.5f);
			flocks[i] = Obj(birds[i] + "s", null, 0, 0).AddComponent<Kontener>();
			flocks[i].PrefabZawartosci = r.gameObject;
			flocks[i].IleElementow = 6;
		}
		game.Waves = new sWave[40];
		for (int w = 0; w != game.Waves.Length; w++)
		{
			// Kinds: waves 0–1 use 4 bird kinds, waves 2–3 use 5, and wave 4 onward uses all 6.
			// BirdsToShoot is 5 + 2w, so 5 in wave 0 and 83 in wave 39.
			int kinds = Mathf.Clamp(4 + w / 2, 4, 6);
			game.Waves[w] = new sWave { BirdType = new Kontener[kinds], BirdProb = new float[kinds], BirdsToShoot = 5 + 2 * w };
			for (int k = 0; k != kinds; k++)
			{
				game.Waves[w].BirdType[k] = flocks[k];
				// Weights by kind are 0.9, 0.8, 0.7, 0.6 and 0.5, with 0.3 for the Eagle. Every
				// wave shares the same six flock objects.
				game.Waves[w].BirdProb[k] = k == 5 ? 0.3f : 0.9f - 0.1f * k;
			}
		}

		// The pumpkin archer.
		GameObject pumpkin = Quad("Pumpkin", null, 0, -8, "pumpkin").gameObject;
		Bowman bowman = pumpkin.AddComponent<Bowman>();
		Sound(null, pumpkin, 0.5f);
		bowman.Gibanie = pumpkin.AddComponent<Animation>();
		// The bow sits 1.5 above the pumpkin and half a unit in front of it. It carries the arrow
		// that is drawn, its own animation and a sound.
		bowman.Bow = Quad("Bow", pumpkin, 0, 1.5f, "bow", -0.5f).gameObject;
		bowman.Bow.AddComponent<Animation>();
		Sound(null, bowman.Bow, 0.5f);
		bowman.Bow.AddComponent<PlayAudioFromAnim>();
		bowman.BowArrow = Quad("Bow Arrow", bowman.Bow, 0, 0, "arrow", -0.1f).gameObject;
		// The aim indicator is a root object rather than a child of the pumpkin, because Strzalka
		// places it in world coordinates.
		bowman.WskaznikKierunku = Quad("Aim", null, 0, 0, "aim", -1).gameObject.AddComponent<Strzalka>();
		Renderer arrow = Quad("Arrow", null, 0, 0, "arrow");
		arrow.gameObject.prefab = true;
		// The Rigidbody makes gravity (-100) act on fired arrows and makes the arrow collider one
		// that can set off OnTriggerEnter.
		arrow.gameObject.AddComponent<Rigidbody>();
		arrow.gameObject.AddComponent<Collider>().size = new Vector3(1.2f, 1.2f, 4);
		// The Rage emitter is a child of the template, so each copy of the arrow refers to its own
		// emitter. Ten arrows are pooled.
		arrow.gameObject.AddComponent<Arrow>().rage = Emitter("Rage", arrow.gameObject, 0, 0, 5);
		bowman.Strzaly = Obj("Arrows", null, 0, 0).AddComponent<Kontener>();
		bowman.Strzaly.PrefabZawartosci = arrow.gameObject;
		bowman.Strzaly.IleElementow = 10;
		Renderer head = Quad("Pumpkin Head", null, 0, -5, "pumpkin head 0", 0.5f);
		// The head carries two materials: the first holds the texture and the second is blank.
		// PumpkinTextrures gets five phase textures and five light textures for it.
		head.materials = new Material[] { head.material, new Material() };
		head.gameObject.AddComponent<Collider>().size = new Vector3(3, 2.5f, 4);
		head.gameObject.AddComponent<PunpkinHead>();
		PumpkinTextrures phases = head.gameObject.AddComponent<PumpkinTextrures>();
		phases.Fazy = Textures("pumpkin head", 5);
		phases.FazySwiatlo = Textures("pumpkin light", 5);
		phases.Elementy = new Renderer[] { head };

		// Menus come last; they hang under the GUI root made above.
		BuildMenus(gui, gui_camera);
	}

	static sObjective Level(string one, string two, string three, int multiplier)
	{
		// Every level uses the same UplywCzasu of 0.01.
		return new sObjective { Objective1 = one, Objective2 = two, Objective3 = three, UplywCzasu = 0.01f, ScoreMultiplier = multiplier };
	}

	static void BuildMenus(GameObject gui, Camera gui_camera)
	{
		GameObject root = Obj("Menus", gui, 0, 0);
		GameMenu menu = root.AddComponent<GameMenu>();
		Sound(null, root, 0.2f);
		menu.GuiCamera = gui_camera;
		menu.Fader = Quad("Fader", gui, 0, 0, null, -1).gameObject;
		Fade(menu.Fader.renderer);
		menu.PointsPop = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));

		menu.MainMenu = Panel("Main Menu", gui, MenuAnim.eKierunek.Down);
		// MenuCompensation gets a position (0, 8) and a scale of 0.8 that differ from where the
		// title is placed, at (0, 7).
		MenuCompensation compensation = Text(menu.MainMenu, 0, 7, "Main menu").gameObject.AddComponent<MenuCompensation>();
		compensation.Pos = new Vector3(0, 8, 0);
		compensation.Scale = new Vector3(0.8f, 0.8f, 0.8f);
		// Three lines at the given y, y - 1.5 and y - 3, each with two placeholders.
		menu.ObjectivesMainMenu = Objectives(menu.MainMenu, -9, 3);
		menu.ScoreMultiplierMainMenu = Text(menu.MainMenu, -9, -1.5f, "Score multiplier x{0}");
		AddButton(Button.eButtonID.Play, menu.MainMenu, 8, 3);
		AddButton(Button.eButtonID.Score, menu.MainMenu, 8, 0.5f);
		AddButton(Button.eButtonID.Help, menu.MainMenu, 8, -2);
		Button.eButtonID[] links = { Button.eButtonID.Donate, Button.eButtonID.WebPage, Button.eButtonID.Twitter, Button.eButtonID.FaceBook, Button.eButtonID.MoreGames };
		// The five link buttons sit in a row at y -7, at x -12, -6, 0, 6 and 12.
		for (int i = 0; i != links.Length; i++) AddButton(links[i], menu.MainMenu, -12 + 6 * i, -7);

		menu.GameGUIMenu = Panel("HUD", gui, MenuAnim.eKierunek.Up);
		menu.Score = Text(menu.GameGUIMenu, -11, 8.5f, "Score {0}");
		menu.ComboText = Text(menu.GameGUIMenu, -11, 7, "Combo x{0}");
		menu.BirdsToGoText = Text(menu.GameGUIMenu, 0, 8.5f, "");
		RageBar rage = menu.GameGUIMenu.AddComponent<RageBar>();
		rage.Rope = Quad("Rope", menu.GameGUIMenu, 4, 8.5f, "rope 0").gameObject;
		rage.Fire = Quad("Fire", menu.GameGUIMenu, 1, 8.5f, "fire", -0.1f).gameObject;
		rage.Pumpkin = Quad("Rage Pumpkin", menu.GameGUIMenu, 9, 8.5f, "rage pumpkin 0").gameObject;
		rage.RopeTextures = Textures("rope", 9);
		rage.PumpkinTextures = Textures("rage pumpkin", 2);
		// Fire offset i is 0.8 × i, so index 0 gives 0 and index 8 gives 6.4. There are nine
		// entries, one for each of the nine rope textures.
		rage.FireOffsets = new Vector3[9];
		for (int i = 0; i != 9; i++) rage.FireOffsets[i] = new Vector3(0.8f * i, 0, 0);
		// The pause button has its own panel, separate from the HUD, and both enter from above.
		menu.PauseGUIMenu = Panel("Pause Button", gui, MenuAnim.eKierunek.Up);
		AddButton(Button.eButtonID.Pause, menu.PauseGUIMenu, 14, 8.5f);

		menu.PauseMenu = Panel("Pause Menu", gui, MenuAnim.eKierunek.Down);
		Text(menu.PauseMenu, 0, 5.5f, "Paused");
		AddButton(Button.eButtonID.Resume, menu.PauseMenu, 0, 3);
		AddButton(Button.eButtonID.NewGame, menu.PauseMenu, 0, 0.5f);
		AddButton(Button.eButtonID.MainMenu, menu.PauseMenu, 0, -2);
		menu.ObjectivesPauseMenu = Objectives(menu.PauseMenu, -10, -4);
		menu.ScoreMultiplierPauseMenu = Text(menu.PauseMenu, 6, -4, "Score multiplier x{0}");

		menu.SummaryMenu = Panel("Summary", gui, MenuAnim.eKierunek.Down);
		SummaryMenu summary = menu.SummaryMenu.AddComponent<SummaryMenu>();
		Sound(null, menu.SummaryMenu, 0.5f);
		string[] rows = { "Score", "Accuracy", "Birds", "Birds in a row", "Global rank" };
		var values = new TextMesh[5];
		// The rows sit at y 5, 3, 1, -1 and -3, with labels at x -6 and values at x 2.
		for (int i = 0; i != 5; i++)
		{
			Text(menu.SummaryMenu, -6, 5 - 2 * i, rows[i]);
			values[i] = Text(menu.SummaryMenu, 2, 5 - 2 * i, "0");
		}
		summary.Score = values[0]; summary.Accuracy = values[1]; summary.Birds = values[2]; summary.BirdsInRow = values[3]; summary.GlobalRank = values[4];
		// Only the first four rows get a "new record" sticker; Global rank has none. Each sticker
		// starts hidden and has its own sound.
		summary.NewSticker = new GameObject[4];
		for (int i = 0; i != 4; i++)
		{
			summary.NewSticker[i] = Quad("New " + rows[i] + " record", menu.SummaryMenu, 9, 5 - 2 * i, "sticker").gameObject;
			Sound(null, summary.NewSticker[i], 0.5f);
			summary.NewSticker[i].active = false;
		}
		summary.CountSound = new GameObject[] { Sound("Tick", menu.SummaryMenu, 0.1f).gameObject, Sound("Tick", menu.SummaryMenu, 0.1f).gameObject };
		AddButton(Button.eButtonID.ExitSummary, menu.SummaryMenu, 12, -7);

		menu.ObjectivesDoneMenu = Panel("Objectives Done", gui, MenuAnim.eKierunek.Down);
		ObjectivesDone done = menu.ObjectivesDoneMenu.AddComponent<ObjectivesDone>();
		Sound(null, menu.ObjectivesDoneMenu, 1);
		Text(menu.ObjectivesDoneMenu, 0, 7, "Objectives done!");
		done.Objectives = new TextMesh[3];
		// The three lines sit at y 4, 2.5 and 1.
		for (int i = 0; i != 3; i++) done.Objectives[i] = Text(menu.ObjectivesDoneMenu, -6, 4 - 1.5f * i, "Done: {0}");
		// The same TextMesh is stored both in ObjectivesDone and in the menu's
		// ScoreMultiplierObjectivesMenu.
		done.ScoreMul = menu.ScoreMultiplierObjectivesMenu = Text(menu.ObjectivesDoneMenu, -6, -1.5f, "Score multiplier x{0}");
		done.Hero = Quad("Hero", menu.ObjectivesDoneMenu, 8, 2, "hero 0").gameObject;
		done.Heros = Textures("hero", 5);
		// The sparks start at the same points as the multiplier text (-6, -1.5) and the hero (8,
		// 2).
		done.ScoreEmiter = Emitter("Multiplier Sparks", menu.ObjectivesDoneMenu, -6, -1.5f, 30);
		done.HeroEmiter = Emitter("Hero Sparks", menu.ObjectivesDoneMenu, 8, 2, 30);
		// The score scale goes 1 to 1.5 and back to 1. The hero curve goes 0 to 1 and back to 0.
		done.ScorePodmianaAnim = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 1.5f), new Keyframe(1, 1));
		done.HeroPodmianaAnim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		done.ObjectiveSound = SelfRemovingSound("Objective Sound");
		done.ParticlesSound = SelfRemovingSound("Particles Sound");
		// The tune is a root template, 30 s long, carrying ObjectiveDoneTune.
		done.Tune = Sound("Objectives Tune", null, 30).gameObject;
		done.Tune.AddComponent<ObjectiveDoneTune>();
		done.Tune.prefab = true;
		AddButton(Button.eButtonID.ExitObjectivesDone, menu.ObjectivesDoneMenu, 12, -7);

		menu.DonateMenu = Panel("Donate", gui, MenuAnim.eKierunek.Down);
		menu.DonateMenu.AddComponent<DonateMenu>();
		Text(menu.DonateMenu, 0, 4, "Support the archer");
		AddButton(Button.eButtonID.Donate1, menu.DonateMenu, 0, 1);
		AddButton(Button.eButtonID.ExitDonate, menu.DonateMenu, 12, -7);

		menu.HelpMenu = Panel("Help", gui, MenuAnim.eKierunek.Down);
		HelpMenu help = menu.HelpMenu.AddComponent<HelpMenu>();
		help.HelpPanel = Quad("Help Page", menu.HelpMenu, 0, 1, "help page 0").gameObject;
		help.Helpy = Textures("help page", 3);
		AddButton(Button.eButtonID.HelpPrev, menu.HelpMenu, -6, -7);
		AddButton(Button.eButtonID.HelpNext, menu.HelpMenu, 0, -7);
		AddButton(Button.eButtonID.HelpExit, menu.HelpMenu, 12, -7);

		menu.TutorialMenu = Panel("Tutorial", gui, MenuAnim.eKierunek.Up);
		Text(menu.TutorialMenu, 0, 5, "Drag back and release to shoot");
		// The two counters slide in from the left and sit at x -13. Birds in a row uses y 4.5 and
		// 3.5; Fury uses y 1.5 and 0.5.
		menu.CounterBirdsInRow = Panel("Birds In A Row", gui, MenuAnim.eKierunek.Left);
		Text(menu.CounterBirdsInRow, -13, 4.5f, "Birds in a row");
		menu.CounterBirdsText = Text(menu.CounterBirdsInRow, -13, 3.5f, "0");
		menu.CounterFuryTime = Panel("Fury Time", gui, MenuAnim.eKierunek.Left);
		Text(menu.CounterFuryTime, -13, 1.5f, "Fury");
		menu.CounterFuryText = Text(menu.CounterFuryTime, -13, 0.5f, "00:00");

		// The popups sit at y 2, 4 and -3 in GUI space. Each enters from the side named here.
		menu.GoPopup = Popup("Go Popup", gui, 2, PopupAnim.eKierunek.Down, "GO!");
		menu.WavePopup = Popup("Wave Popup", gui, 4, PopupAnim.eKierunek.Left, "Wave");
		menu.WavePopupName = Text(menu.WavePopup, 0, 0, "1");
		menu.ObjectivePopup = Popup("Objective Popup", gui, -3, PopupAnim.eKierunek.Right, "Objective achieved");
		menu.AchievedObjectiveName = Text(menu.ObjectivePopup, 0, 0, "");

		TextMesh fps = Text(gui, 14.5f, -9.3f, "00 fps");
		// The frame-rate text sits near the lower-right corner of the GUI view, with Block off.
		fps.gameObject.AddComponent<FrameRateManager>().Block = false;
	}

	static TextMesh[] Objectives(GameObject parent, float x, float y)
	{
		return new TextMesh[] { Text(parent, x, y, "[{0}] {1}"), Text(parent, x, y - 1.5f, "[{0}] {1}"), Text(parent, x, y - 3, "[{0}] {1}") };
	}

	static GameObject SelfRemovingSound(string name)
	{
		// These sound templates play on awake, are half a second long and carry ArrowStab.
		GameObject g = Sound(name, null, 0.5f, true).gameObject;
		g.AddComponent<ArrowStab>();
		g.prefab = true;
		return g;
	}
}
