// The host's part that Unity plays: it builds each scene's objects, runs the frames, and hands the
// player's clicks and the physics' trigger entries and collisions to the scripts, one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using ZenFulcrum.Track;

/// <summary>
/// Prompt object names: a click on one of these closes it through the HUD's UiController in a
/// level, instead of going to a menu handler.
/// </summary>
public static class Program
{
	static readonly string[] prompts = { "aiPopUp", "turningPopUp", "handStopAnimation", "trackSwitchRightAnim" };

	static void Main()
	{
		Open("Menu");
		// Each input line is one command, and reading stops at the end of input.
		for (string line; (line = Console.ReadLine()) != null;) Run(line);
	}

	/// <summary>Loads the scene and plays its first frame.</summary>
	public static void Open(string scene)
	{
		// The builder is set before LoadLevel because the engine calls it when the scene actually
		// changes, at the end of a frame.
		Application.sceneBuilder = Build;
		Application.LoadLevel(scene);
		// 0.04 s is two frames at 50 a second. The first ends by building the scene, and the
		// second runs Awake, Start and Update on the new objects.
		Engine.Play(0.04f);
	}

	/// <summary>
	/// Accepts "wait seconds", "click name", "enter trigger [body]", "hit name" and "show name". An
	/// unknown verb, a name that matches no object, or too many words prints "cannot read".
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Names resolve even for hidden objects. The body defaults to Cart1, so only enter, the
		// one verb allowed a third word, can name another body.
		GameObject target = words.Length > 1 ? Find(words[1]) : null;
		GameObject body = words.Length > 2 ? Find(words[2]) : Find("Cart1");
		// "wait 1.5" plays round(1.5 * 50) = 75 frames, and the invariant culture keeps the dot as
		// the decimal separator.
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Play(seconds);
		else if (target == null || words.Length > (words[0] == "enter" ? 3 : 2)) Console.WriteLine("cannot read: " + line);
		else if (words[0] == "click" && Click(target)) { }
		else if (words[0] == "enter" && body != null)
		{
			// Both sides get OnTriggerEnter: the trigger first, with the body's collider, then the
			// body, with the trigger's collider.
			target.SendMessage("OnTriggerEnter", body.GetComponent<Collider>());
			body.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
		}
		else if (words[0] == "hit" && body != null) body.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
		else if (words[0] == "show") Console.WriteLine(target.name + (target.activeInHierarchy ? " shown" : " hidden") + " at " + target.transform.position + " turned " + target.transform.eulerAngles);
		else Console.WriteLine("cannot read: " + line);
	}

	static bool Click(GameObject button)
	{
		// For "level7" the groups are "level" and "7", and the anchors reject names such as
		// "level7x".
		Match number = Regex.Match(button.name, @"^(level|tram)(\d+)$");
		// Prompts are checked first so they work in a level scene. Every other click works only in
		// the menu, and a false return makes Run print "cannot read".
		if (prompts.Contains(button.name)) Find("HUD").GetComponent<UiController>().ClosePopUp(button);
		else if (Application.loadedLevelName != "Menu") return false;
		else if (number.Success && number.Groups[1].Value == "level") MainMenu._instance.SelectLevel(int.Parse(number.Groups[2].Value));
		else if (number.Success) MainMenu._instance.SelectTram(int.Parse(number.Groups[2].Value));
		else Find("Canvas").GetComponent<CanvasEvents>().CheckButtonEvent(button.name);
		return true;
	}

	/// <summary>
	/// Unlike GameObject.Find, this also matches hidden objects. Among duplicate names, such as the
	/// waypoints, the first one made wins.
	/// </summary>
	public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name); }

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		// The parent is set before the position, so x, y and z are offsets from the parent: door0
		// at (1, 0, 0) under tram0 inside Cart1 at (2, 1, 5) ends at (3, 1, 5).
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Hidden(string name, GameObject parent = null)
	{
		GameObject go = Make(name, parent: parent);
		// The engine gives an inactive object no Awake, Start or Update until it is shown.
		go.SetActive(false);
		return go;
	}

	static T With<T>(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged") where T : Component, new()
	{
		return Make(name, x, y, z, parent, tag).AddComponent<T>();
	}

	static Transform[] Points(params float[] xz)
	{
		// Arguments are x, z pairs placed at height 1: Points(3, 6, 3, 4) gives (3, 1, 6) and (3,
		// 1, 4), and an odd last value is dropped.
		return Enumerable.Range(0, xz.Length / 2).Select(i => Make("waypoint", xz[2 * i], 1, xz[2 * i + 1]).transform).ToArray();
	}

	static void Build(string scene)
	{
		Make("ads").AddComponent<gameConfigs>().gameObject.AddComponent<PlusButtonsAPIExample>();
		// Every scene gets the ad objects first, and a name like Level3 builds level 3. Any other
		// name gets only the ad objects.
		if (scene == "Menu") BuildMenu();
		else if (scene == "Loading") Make("Loading").AddComponent<Loading>();
		else if (scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out int level)) BuildLevel(level);
	}

	static void BuildMenu()
	{
		MainMenu menu = With<MainMenu>("MainMenu");
		menu.menuPanel = Make("menuPanel");
		menu.levelSelectionPanel = Make("levelSelectionPanel");
		menu.tramSelectionPanel = Make("tramSelectionPanel");
		menu.storePanel = Make("storePanel");
		menu.levelCompletePanel = Make("levelCompletePanel");
		menu.levelFailedPanel = Make("levelFailedPanel");
		menu.buttonSound = With<AudioSource>("buttonSound");
		With<CanvasEvents>("Canvas").buttonPressEffect = true;
		With<GSConfig>("GSConfig");
		// These buttons have no components; they exist so a click command can find them by name.
		foreach (string button in "playButton lbBtn levelSelectionBtn backToMenu tramSelectionBtn tsBackBtn addCoinsBtn retry nextBtn replayBtn tram0 tram1".Split(' ')) Make(button);
		for (int i = 1; i <= 10; i++) Make("level" + i);
	}

	static void BuildLevel(int level)
	{
		GameManager manager = With<GameManager>("GameManager");
		manager.currentLevel = level;
		manager.stationCharactersInTime = 1;
		manager.handAnimation = Hidden("handAnimation");
		manager.handStopAnimation = Hidden("handStopAnimation");
		manager.middleStop1 = Make("middleStop1");
		manager.trackSwitchRightAnim = Hidden("trackSwitchRightAnim");
		CurrentTramSelection selection = With<CurrentTramSelection>("CurrentTramSelection");

		GameObject cart = Make("Cart1", 2, 1, 5);
		GameObject rig = Make("cameraRig", 2, 4, -5);
		rig.AddComponent<RotationController>();
		rig.AddComponent<InputControllerMobile>();
		LookAtCam look = With<LookAtCam>("camera", parent: rig, tag: "MainCamera");
		// LookAtCam starts disabled, so the engine skips its Start and Update until something
		// enables it.
		look.enabled = false;
		look.target = cart.transform;
		Make("mainCameraPos", 2, 3, -3, tag: "mainCameraPos").transform.eulerAngles = new Vector3(15, 0, 0);
		Make("parkCameraPos", 8, 3, 5, tag: "parkCameraPos").transform.eulerAngles = new Vector3(10, -90, 0);

		GameObject hud = Make("HUD", tag: "HUD");
		UiController ui = hud.AddComponent<UiController>();
		ui.takeLeftObj = Hidden("takeLeftObj", hud);
		ui.TakeRightObj = Hidden("TakeRightObj", hud);
		ui.aiPopUp = Hidden("aiPopUp", hud);
		ui.turningPopUp = Hidden("turningPopUp", hud);
		With<Timer>("Timer", parent: hud, tag: "Timer").gameObject.AddComponent<Text>();
		With<Slider>("Verticle Slider").enabled = false;
		With<SpeedControl>("Control");
		With<AudioSource>("doorOpen");
		With<AudioSource>("doorClose");

		Track track = With<Track>("track");
		track.brakes.targetSpeed = 10;
		foreach (GameObject car in new[] { cart, Make("Cart2", 2, 1, -3) })
		{
			car.AddComponent<Rigidbody>();
			car.AddComponent<TrackCart>().CurrentTrack = track;
			car.AddComponent<ConfigurableJoint>();
			car.AddComponent<Collider>();
		}
		// Cart1 carries the checkers that receive the enter and hit commands.
		cart.AddComponent<CartTriggerCheck>().explostion = Hidden("explosion");
		cart.AddComponent<CartCollisionCheck>();
		GameObject trams = Make("trams", parent: cart);
		// One tram and one passenger group for each tram index, matching tram0 and tram1 in the
		// menu.
		selection.allTrams = new GameObject[2];
		selection.allCharacters = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject tram = Make("tram" + i, parent: trams, tag: "tramModel");
			tram.AddComponent<Collider>();
			DoorScript door = With<DoorScript>("door" + i, 1, 0, 0, tram);
			door.zPos = 1;
			tram.AddComponent<TramModel>().doors = new[] { door };
			selection.allTrams[i] = tram;
			selection.allCharacters[i] = Make("passengers" + i, parent: cart);
		}

		// AiCart has to exist before the next line, which links it by name.
		Hidden("AiCart").AddComponent<Collider>();
		With<AiTriggerCheck>("aiTriggerCheck").aiTram = Find("AiCart");
		With<CartPhysicChanger>("cartPhysicChanger").breakTorque = 500;
		With<FixedJoint>("joint");
		// Names made above, such as aiTriggerCheck, cartPhysicChanger and joint, are found again
		// and gain a Collider instead of becoming a second object.
		foreach (string trigger in "brakeTrigger parkTrigger station1Trigger station1 breakTrigger trackSwitchChanger trackCrossedTrigger levelFailedTrigger AiBrakeTrigger turningTrigger takeLeftTrigger takeRightTrigger canSwitch cannotSwitch aiTriggerCheck cartPhysicChanger joint".Split(' ')) (Find(trigger) ?? Make(trigger)).AddComponent<Collider>();
		GameObject station = Make("StationCharParent", 8, 0, 5, tag: "StationCharParent");

		// Sits at (1, 0, 0) under a seat in passengers0, which follows Cart1, so it starts at (3,
		// 1, 5).
		CharactersAi drop = Passenger("dropPassenger", Make("seat", parent: selection.allCharacters[0]), "StationDropCharacters");
		drop.waypoint = Points(3, 6, 3, 4);
		CharacterExit exit = drop.gameObject.AddComponent<CharacterExit>();
		exit.enabled = false;
		exit.loop = false;
		exit.waypoint = Points(6, 5, 6, 7);
		// Under StationCharParent it starts at (9, 0, 5), disabled until something enables it.
		CharactersAi pick = Passenger("pickPassenger", Make("pickHolder", parent: station), "StationPickCharacters");
		pick.enabled = false;
		pick.loop = false;
		pick.waypoint = Points(5, 5);

		With<REmitter>("emitter").gameObject.AddComponent<ParticleSystem>();
		SetRenderQueue queue = With<SetRenderQueue>("sign");
		queue.queue = 3000;
		queue.queues = new[] { 2500, 2600, 2700 };
		queue.gameObject.AddComponent<Renderer>().sharedMaterials = new[] { new Material(), new Material() };
		SmoothFollowTarget follower = With<SmoothFollowTarget>("follower");
		follower.target = cart.transform;
		follower.height = 2;
	}

	static CharactersAi Passenger(string name, GameObject parent, string tag)
	{
		CharactersAi passenger = With<CharactersAi>(name, 1, 0, 0, parent, tag);
		passenger.pauseDuration = 0.5f;
		passenger.gameObject.AddComponent<Animator>();
		passenger.gameObject.AddComponent<CharacterController>();
		return passenger;
	}
}
