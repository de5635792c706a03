// The start: the host's part of the game. It builds the one scene as Unity's Inspector would and
// plays it from commands read one a line, printing the screen after each (README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// PrintScreen lists these names on its "shown:" line while they are active, in scene order,
	/// along with any object whose name starts with "Squad".
	/// </summary>
	static readonly string[] panels = { "MenuPanel", "TeamPanel", "ExitPanel", "Canvass", "Startin", "PauseDialogue", "TimeOver", "Scoreboard", "Hands", "Particles(Clone)" };
	/// <summary>
	/// Keyed by the name a "click" command uses. Each entry holds the button's own object, whose
	/// being active decides whether it is on screen, the component whose object gets the message,
	/// and the method's name.
	/// </summary>
	static readonly Dictionary<string, (GameObject button, Component target, string method)> buttons = new();
	static GameObject menu;
	/// <summary>
	/// Indexed by the numbers that commands give. Shields run 0 to 15; the other arrays use hoop
	/// number 1 or 2, so their slot 0 stays null.
	/// </summary>
	static GameObject[] shields, hoops, limits, tops, bottoms;

	public static void Main()
	{
		// Load builds the scene and keeps Build, which every later scene load calls again.
		Host.Load(Build);
		string line;
		// Reading stops at the end of input, or once Application.Quit has set Host.quit.
		while (!Host.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>Scene 0, with every reference the Inspector sets.</summary>
	public static void Build()
	{
		// Build runs again on each scene load, so the map is refilled with the new scene's
		// buttons.
		buttons.Clear();
		// The RateUs test expects the store link to end with this identifier.
		Application.identifier = "com.example.basketshoot";
		var skin = new GUISkin { name = "skin" };
		Texture2D Art(string name) => new Texture2D { name = name };
		AudioClip Clip(string name) => new AudioClip { name = name };

		// Camera.main answers the first active MainCamera with an enabled Camera, in scene order,
		// and this one comes before the player's eyes.
		var menuCamera = Go("Menu Camera", tag: "MainCamera");
		menuCamera.AddComponent<Camera>();
		menuCamera.AddComponent<AudioSource>();
		menuCamera.AddComponent<SoundManager>().clips = new[] { Clip("Hover") };
		// Made anew on every build; the OneAdCalls test expects only the AdCalls in
		// AdCalls.instance to remain after a reload.
		Go("AdCalls").AddComponent<AdCalls>();

		var hudObject = Go("Hud", tag: "Hud");
		var hud = hudObject.AddComponent<HUD>();
		var score = Go("Score").AddComponent<Score>();
		score.hud = hudObject;
		hud.scoreboard = score.gameObject;
		// Go(..., false) leaves these panels inactive, and with them every child under them.
		hud.Canvass = Go("Canvass", hudObject, false);
		hud.Startin = Go("Startin", hud.Canvass, false);
		hud.PauseDialogue = Go("PauseDialogue", hud.Canvass, false);
		hud.TimeOver = Go("TimeOver", hud.Canvass, false);
		hud.Scoreboard = Go("Scoreboard", hud.Canvass, false);
		hud.gameplayScore = Label("Score", hud.Canvass);
		hud.timertxt = Label("Timer", hud.Canvass);
		hud.Distance = Label("Distance", hud.Canvass);
		hud.powerBar = Go("Power", hud.Canvass).AddComponent<Slider>();
		hud.StartsIn = Label("StartsIn", hud.Startin);
		hud.Combox2 = Label("x2", hud.Scoreboard);
		hud.Combox3 = Label("x3", hud.Scoreboard);
		hud.timebonus = Label("Time bonus", hud.Scoreboard);
		hud.scoretxt = Label("Your score", hud.Scoreboard);
		hud.fscore = Label("Final score", hud.Scoreboard);
		hud.Mira = Art("Mira");
		hud.x2 = Art("x2");
		hud.x3 = Art("x3");
		hud.puntajeGUI = skin;
		// One squad object per team number, so picking team 3 shows Squad3.
		hud.Squad = Enumerable.Range(0, 16).Select(n => Go("Squad" + n, hudObject, false)).ToArray();
		// Each Button call makes a "<name> button" object under the panel, and that panel must be
		// shown for a "click" to reach the method.
		Button("Pause", hud.Canvass, hud, nameof(HUD.Pause));
		Button("Resume", hud.PauseDialogue, hud, nameof(HUD.Resume));
		Button("Menu", hud.PauseDialogue, hud, nameof(HUD.Menu));
		Button("TryAgain", hud.Scoreboard, score, nameof(Score.TryAgain));

		var exit = Go("Exit").AddComponent<Exit>();
		exit.ExitPanel = Go("ExitPanel", exit.gameObject, false);
		Button("ExitYes", exit.ExitPanel, exit, nameof(Exit.Exit_Yes));
		Button("ExitNo", exit.ExitPanel, exit, nameof(Exit.Exit_No));

		// Prefab takes the first ball out of Host.objects, so Balls never sees it and only its
		// "(Clone)" copies, made from shoot.ballGo, take part.
		var ball = Ball();
		Host.Prefab(ball);
		var particles = Go("Particles");
		Host.Prefab(particles);
		// Three balls wait on the court at x −1, 0 and 1, at z 2.
		for (int n = 0; n < 3; n++)
			Ball().transform.position = new Vector3(n - 1, 0, 2);

		hoops = new GameObject[3];
		limits = new GameObject[3];
		tops = new GameObject[3];
		bottoms = new GameObject[3];
		for (int h = 1; h <= 2; h++)
		{
			// Centre court is the origin, and Shoot takes the hoops' positions as directions from it.
			hoops[h] = Go("Hoop" + h, tag: "Aro" + h);
			// Hoop 1 stands at z 14 and hoop 2 at z −14, both 3 high.
			hoops[h].transform.position = new Vector3(0, 3, h == 1 ? 14 : -14);
			limits[h] = Go("Limitation", hoops[h]);
			limits[h].AddComponent<Limitation>();
			limits[h].AddComponent<Collider>();
			tops[h] = Go("Top", hoops[h]);
			tops[h].AddComponent<TriggerScore>();
			bottoms[h] = Go("Bottom", hoops[h]);
			bottoms[h].AddComponent<AudioSource>();
			// Only the bottom trigger gets intTrigger 1 and the references; the top one keeps its
			// defaults. A "basket" passes the ball through the top, then the bottom.
			var trigger = bottoms[h].AddComponent<TriggerScore>();
			trigger.intTrigger = 1;
			trigger.scoreboard = score.gameObject;
			trigger.entraGo = tops[h];
			trigger.limit = limits[h];
			trigger.netAudio = Clip("Net");
			trigger.hud = hudObject;
			trigger.BasketParticles = particles;
		}

		// Limitation and PickUpBall react only to a collider whose object carries this tag.
		var player = Go("Player", tag: "Player");
		player.AddComponent<CharacterMotor>();
		player.AddComponent<MouseLook>().sensitivityX = 5;
		player.AddComponent<Collider>();
		// The eyes sit 1.6 above the body; the tests read Options' sensitivity from this MouseLook
		// through Camera.main.
		var eyes = Go("Camera", player, tag: "MainCamera");
		eyes.transform.localPosition = new Vector3(0, 1.6f, 0);
		eyes.AddComponent<Camera>();
		var shoot = eyes.AddComponent<Shoot>();
		shoot.channelCount = 6;
		// These names are what the screen prints after "sound:".
		shoot.clips = new[] { "Bounce", "BackgroundMusic", "Yeah", "Last5secToStart", "Bell", "Cheer", "Last10sec" }.Select(Clip).ToArray();
		shoot.ballGo = ball;
		shoot.handsG = Go("Hands", eyes, false);
		shoot.hands = Go("Hand", shoot.handsG);
		shoot.hands.AddComponent<Animation>();
		var options = eyes.AddComponent<Options>();
		options.player = player;
		options.opcionesFondo = Art("Options");
		options.skin = options.skinRed = options.skinArial = options.InvisibleBoton = skin;
		eyes.AddComponent<MouseLook>().sensitivityY = 5;
		// Until a copy of the player is spawned, FindWithTag("Player") answers null.
		Host.Prefab(player);

		menu = Go("menuEntero");
		var contentMenu = Go("contentMenu");
		var menuPanel = Go("MenuPanel", contentMenu);
		var teamPanel = Go("TeamPanel", contentMenu, false);
		var soundButton = Go("Sound", contentMenu).AddComponent<Image>();
		var startPosition = Go("Start Position").transform;
		var soundOn = new Sprite { name = "Sound On" };
		var soundOff = new Sprite { name = "Sound Off" };
		// Every TeamSelection gets the same references; only escudo, its team number, differs.
		TeamSelection Selection(GameObject go, int escudo)
		{
			var selection = go.AddComponent<TeamSelection>();
			selection.escudo = escudo;
			selection.hud = hudObject;
			selection.player = player;
			selection.startPosition = startPosition;
			selection.menuEntero = menu;
			selection.contentMenu = contentMenu;
			selection.TeamPanel = teamPanel;
			selection.MenuPanel = menuPanel;
			selection.SoundBtn = soundButton;
			selection.Sound_On = soundOn;
			selection.Sound_off = soundOff;
			selection.MoreGames_Link = "https://play.google.com/store/apps/developer?id=Example";
			selection.game1link = "https://play.google.com/store/apps/details?id=com.example.game1";
			selection.game2link = "https://play.google.com/store/apps/details?id=com.example.game2";
			return selection;
		}
		shields = new GameObject[16];
		for (int n = 0; n < 16; n++)
		{
			shields[n] = Go("Escudo" + n, menu);
			// Shields 0 to 13 start gray and 14 and 15 white, the colours a "leave" brings back.
			shields[n].AddComponent<Renderer>().material = new Material { color = n <= 13 ? Color.gray : Color.white };
			shields[n].AddComponent<Collider>();
			// The team buttons sit on the hidden TeamPanel, so they work only after Play has shown
			// it. For example, "team 3" presses "Team3", which sends SelectTeam to Escudo3.
			Button("Team" + n, teamPanel, Selection(shields[n], n), nameof(TeamSelection.SelectTeam));
		}
		// The menu's own buttons call a TeamSelection of their own.
		var menuButtons = Selection(contentMenu, 0);
		Button("Play", menuPanel, menuButtons, nameof(TeamSelection.Play));
		Button("Back", teamPanel, menuButtons, nameof(TeamSelection.Back));
		Button("Sound", contentMenu, menuButtons, nameof(TeamSelection.SoundControl));
		Button("MoreGames", menuPanel, menuButtons, nameof(TeamSelection.MoreGames));
		Button("Game1", menuPanel, menuButtons, nameof(TeamSelection.Game1));
		Button("Game2", menuPanel, menuButtons, nameof(TeamSelection.Game2));
		Button("RateUs", menuPanel, menuButtons, nameof(TeamSelection.RateUs));
	}

	static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		// The constructor adds the object to Host.objects, so it takes part from the next frame.
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent) => Go(name, parent).AddComponent<Text>();

	static GameObject Ball()
	{
		var ball = Go("Ball");
		ball.layer = 8;
		ball.AddComponent<Collider>();
		ball.AddComponent<PickUpBall>();
		return ball;
	}

	static void Button(string name, GameObject panel, Component target, string method) => buttons[name] = (Go(name + " button", panel), target, method);

	/// <summary>Plays one command, then prints the screen.</summary>
	public static void Command(string line)
	{
		// An empty line returns here, before PrintScreen, and prints nothing.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Parsing uses the invariant culture, so "5.1" reads the same under any locale.
		float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		// Looked up for each command, because a scene load replaces the player.
		var player = GameObject.FindWithTag("Player");
		Collider body = player?.GetComponent<Collider>();
		// What a command names is found before its frame, so that a wrong name stops no frame halfway.
		Action Send(GameObject[] to, string message, object value = null)
		{
			// The index is checked before the frame: a number past the array throws here, and the
			// catch reports it. The cast truncates, so "hover 2.7" names shield 2.
			var go = to[(int)Number(1)];
			return () => go.SendMessage(message, value);
		}
		try
		{
			switch (words[0])
			{
				// For example, "wait 5.1" runs round(5.1 / 0.02) = 255 frames.
				case "wait": Run(Number(1)); break;
				// The key counts only in Act's first frame, whose end clears Host.keys. An unknown
				// key name makes Enum.Parse throw.
				case "key": Host.keys.Add(Enum.Parse<KeyCode>(words[1])); Act(); break;
				case "click": Press(words[1]); break;
				case "team": Press("Team" + words[1]); break;
				case "hover": Act(Send(shields, "OnMouseOver")); break;
				case "leave": Act(Send(shields, "OnMouseExit")); break;
				case "gui": Host.click = new Vector3(Number(1), Number(2), 0); Act(); break;
				case "pickup":
					// Takes the first active ball in scene order; First throws when none is left.
					var ball = Balls().First();
					Act(() => ball.SendMessage("OnTriggerEnter", body));
					break;
				case "hold":
					// For example, "hold 0.3" runs 15 frames with the button held, then one frame
					// in which GetMouseButtonUp is true.
					Host.mouseHeld = true;
					Run(Number(1));
					Host.mouseHeld = false;
					Host.mouseUp = true;
					Host.Frame();
					break;
				case "face":
					// forward keeps only the horizontal turn. From (0,0,5) towards hoop 2 at
					// (0,3,−14), the yaw is atan2(0, −19) = π, so the player faces −z.
					if (player.GetComponent<MouseLook>().enabled)
						player.transform.forward = hoops[(int)Number(1)].transform.position - player.transform.position;
					Act();
					break;
				case "walk":
					if (player.GetComponent<CharacterMotor>().enabled)
						player.transform.position = new Vector3(Number(1), 0, Number(2));
					Act();
					break;
				case "inside": Act(Send(limits, "OnTriggerEnter", body)); break;
				case "outside": Act(Send(limits, "OnTriggerExit", body)); break;
				case "basket":
					// Thrown balls are the copies whose names end in "(Clone)"; the last one in
					// scene order is the newest.
					var thrown = Balls().Last(b => b.name.EndsWith("(Clone)")).GetComponent<Collider>();
					// Adding the two actions makes one delegate, which sends top's message and
					// then bottom's in the same frame.
					Act(Send(tops, "OnTriggerEnter", thrown) + Send(bottoms, "OnTriggerEnter", thrown));
					break;
				default: Console.WriteLine("unknown command: " + line); return;
			}
		}
		catch (Exception e)
		{
			// A command that names nothing on the court, or comes before the player spawns.
			Console.WriteLine("cannot " + line + ": " + e.Message);
		}
		PrintScreen();
	}

	static void Run(float seconds)
	{
		// The count is rounded, not floored, so a float quotient just under a whole number still
		// gives that many frames.
		for (int i = 0; i < Math.Round(seconds / Host.Step) && !Host.quit; i++)
			Host.Frame();
	}

	/// <summary>
	/// The frame in which the host acts, then the next, in which the scripts show what it did.
	/// </summary>
	static void Act(Action during = null)
	{
		// Input set before this call is read in this frame's Update and OnGUI, then cleared at its
		// end, after during runs.
		Host.Frame(during);
		Host.Frame();
	}

	static void Press(string name)
	{
		// The button must still be in the scene, which rules out one from before a reload, and it
		// must be active along with all its parents.
		if (buttons.TryGetValue(name, out var b) && Host.objects.Contains(b.button) && b.button.activeInHierarchy)
			Act(() => b.target.gameObject.SendMessage(b.method));
		else
			Console.WriteLine("no " + name + " button on screen");
	}

	static IEnumerable<GameObject> Balls() => Host.objects.Where(g => g.activeInHierarchy && g.GetComponent<PickUpBall>() != null);

	/// <summary>
	/// Colours are compared exactly; any other colour prints as the record's own text.
	/// </summary>
	static string Name(Color c) => c == Color.green ? "green" : c == Color.gray ? "gray" : c == Color.white ? "white" : c.ToString();

	static void PrintScreen()
	{
		var scene = Host.objects.Where(g => g.activeInHierarchy).ToList();
		IEnumerable<T> Shown<T>() => scene.Select(g => g.GetComponent<T>()).Where(c => c != null);
		Console.WriteLine("shown: " + string.Join(" ", scene.Where(g => panels.Contains(g.name) || g.name.StartsWith("Squad")).Select(g => g.name)));
		foreach (var text in Shown<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
			Console.WriteLine(text.gameObject.name + ": " + text.text);
		foreach (var image in Shown<Image>().Where(i => i.overrideSprite != null))
			Console.WriteLine(image.gameObject.name + ": " + image.overrideSprite.name);
		foreach (var bar in Shown<Slider>())
			Console.WriteLine("power: " + bar.value.ToString("0.00", CultureInfo.InvariantCulture));
		// A rect counts if any part of it overlaps the 1280×720 screen. At x −50 with width 100 it
		// is listed; at x 1300 it is not.
		var onScreen = Host.drawn.Where(d => d.rect.x < Screen.width && d.rect.x + d.rect.width > 0 && d.rect.y < Screen.height && d.rect.y + d.rect.height > 0);
		Console.WriteLine("drawn: " + string.Join(" ", onScreen.Select(d => d.what)));
		if (scene.Contains(menu))
			Console.WriteLine("shields: " + string.Join(" ", shields.Select((s, n) => n + " " + Name(s.GetComponent<Renderer>().material.color))));
		// Invariant formatting makes timeScale 0.3 print as "0.3", which the tests match.
		Console.WriteLine(FormattableString.Invariant($"audio pause {AudioListener.pause} volume {AudioListener.volume}, timeScale {Time.timeScale}, cursor visible {CFCursor.visible} locked {CFScreen.lockCursor}"));
	}
}
