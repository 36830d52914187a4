/*
 * Level.Build makes every object of one level with Make, adds its components and sets their
 * fields, then joins them with UnityEvents from On and Click, so that a press, release, cut or
 * plug calls straight into the controller, phone, suitcase, bomb, hacker or generator. Objects are
 * made first. The fields that point at objects made later are set in the last block. When
 * Host.Load runs a build, Awake is held back until Build returns, so those late fields are set
 * before any Awake.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Level.
/// Builds what a level's scene would hold: its objects, their fields and their events, as an inspector would set them.
/// Level 1 differs from level 0 in the phone's random mode, the boobytrap, the wire order and the missing Music.
/// </summary>
public static class Level
{
	/// <summary>
	/// Index i holds the sprite name for digit i, so a changer built from this list shows digit i
	/// at sprite i.
	/// </summary>
	private static readonly string[] digits = { "digit0", "digit1", "digit2", "digit3", "digit4", "digit5", "digit6", "digit7", "digit8", "digit9" };
	/// <summary>
	/// Shared by every build and never cleared, so a rebuilt level reuses the same Sprite objects
	/// for the same names.
	/// </summary>
	private static Dictionary<string, Sprite> art = new Dictionary<string, Sprite>();

	#region Public Methods

	/// <summary>
	/// Builds level 0 or 1.
	/// </summary>
	public static void Build(int level)
	{
		// Only exactly 1 turns on random phone mode, the boobytrap and bomb.dirSpecific, and drops
		// Music; any other number builds level 0.
		bool one = level == 1;
		// Program.Move maps world points through this camera: with orthographicSize 5 on an
		// 800x600 screen one pixel is 1/60 unit, so the lamp at (-5.5, 3.5) sits at screen (70,
		// 510).
		GameObject mainCamera = Make("Main Camera", null, 0, 0, -10);
		mainCamera.tag = Tags.mainCamera;
		mainCamera.AddComponent<Camera>();

		GameObject canvas = new GameObject("Canvas");
		// Added before any placing, because adding it replaces the plain Transform that the
		// constructor made.
		canvas.AddComponent<RectTransform>();
		canvas.tag = Tags.canvas;
		Image endImage = Make("EndImage", canvas.transform).AddComponent<Image>();
		endImage.gameObject.SetActive(false);
		Text phoneText = Make("PhoneText", canvas.transform).AddComponent<Text>();

		GameObject controllerObject = Make("GameController");
		controllerObject.tag = Tags.gameController;
		GameController controller = controllerObject.AddComponent<GameController>();
		GameObject black = Make("Black", null, 0, 0, -1, "black");
		black.SetActive(false);

		//Lamp game
		GameObject lamp = Make("Lamp", null, -5.5f, 3.5f);
		Box(lamp, 1);
		// Positions are world positions, so the children repeat the lamp's coordinates to sit on
		// it.
		GameObject lampOn = Make("LampOn", lamp.transform, -5.5f, 3.5f, 0, "lampOn");
		GameObject lampOff = Make("LampOff", lamp.transform, -5.5f, 3.5f, 0, "lampOff");
		lampOff.SetActive(false);
		// One press runs these three calls in the order listed.
		Click(lamp, controller.TurnLampOnOff, () => controller.TurnStuffOnOff(lampOn), () => controller.TurnStuffOnOff(lampOff));

		GameObject phoneObject = Make("Phone", null, -5.5f, 1.5f, 0, "phone");
		SpriteChanger phoneChanger = Changer(phoneObject, "phone");
		phoneObject.AddComponent<Animator>();
		Phone phone = phoneObject.AddComponent<Phone>();
		phone.txt = phoneText;
		phone.dialogue = new[] { "Dial 1234 on the padlock.", "Now open both flaps.", "Drag the case open and defuse the bomb." };
		phone.waitTime = 5;
		phone.randomMode = one;

		GameObject faderObject = new GameObject("Fader");
		faderObject.AddComponent<RectTransform>();
		faderObject.AddComponent<Image>();
		// Its Awake waits while it is inactive, and controller.onStart activates it.
		faderObject.AddComponent<Fader>().Setup(false, 2, 1, Art("black"), new Color(0, 0, 0, 1));
		faderObject.SetActive(false);

		if (!one) Make("Music").AddComponent<Music>();

		//The suitcase with its padlock, flaps and trap
		GameObject suitcaseObject = Make("Suitcase", null, 0, -1, 2, "case0");
		suitcaseObject.tag = Tags.suitcase;
		Changer(suitcaseObject, "case0", "case1", "case2", "case3");
		Box(suitcaseObject, 8, 6);
		Suitcase suitcase = suitcaseObject.AddComponent<Suitcase>();
		GameObject pad = Make("Pad", suitcaseObject.transform, 0, -3);
		for (int i = 0; i < 4; i++)
		{
			// The dials sit at x -1.5, -0.5, 0.5 and 1.5.
			SpriteChanger dial = Digit("Dial" + i, pad.transform, -1.5f + i, -3);
			Box(dial.gameObject, 0.8f);
			PadlockDial padlockDial = dial.gameObject.AddComponent<PadlockDial>();
			padlockDial.dialNumber = i;
			// dial and padlockDial are declared inside the loop, so each dial's lambda reports
			// itself.
			Click(dial.gameObject, dial.ChangeSprite, () => padlockDial.Report(dial));
		}
		GameObject padButton = Make("PadButton", pad.transform, 2.8f, -3);
		Box(padButton, 0.8f);
		Click(padButton, suitcase.PressPadButton);
		for (int i = 1; i <= 2; i++)
		{
			// A for variable is shared by all iterations; capturing i would give 3 to both flaps,
			// but this copy gives 1 and 2.
			int flapNum = i;
			GameObject flap = Make("Flap" + i, suitcaseObject.transform, i == 1 ? -3 : 3, 1, 0, "flapClosed");
			Changer(flap, "flapClosed", "flapOpen");
			Box(flap, 1.5f);
			Click(flap, () => suitcase.FlipFlap(flapNum), () => suitcase.OpenFlap(flap));
		}
		// Hidden at build, and handed to the suitcase as trapWire further down.
		Wire trapWire = MakeWire("TrapWire", suitcaseObject.transform, 0, 0);
		trapWire.onCut = On(() => suitcase.BoobyTrapped(false));
		trapWire.gameObject.SetActive(false);

		//The bomb with its timer, wires and minigames
		GameObject bombObject = Make("Bomb");
		Transform bombTransform = bombObject.transform;
		Bomb bomb = bombObject.AddComponent<Bomb>();
		SpriteChanger digit1 = Digit("Digit1", bombTransform, -0.5f, 3.5f);
		SpriteChanger digit0 = Digit("Digit0", bombTransform, 0.5f, 3.5f);
		ParticleSystem sweat = Make("Sweat", bombTransform).AddComponent<ParticleSystem>();
		GameObject explosion = Make("Explosion", bombTransform, 0, 0, 0, "explosion");
		explosion.SetActive(false);
		// Index 0 stays empty so wires[i] is Wire i; the three wires sit at x -1.5, 0 and 1.5.
		GameObject[] wires = new GameObject[4];
		for (int i = 1; i <= 3; i++)
		{
			GameObject wire = wires[i] = MakeWire("Wire" + i, bombTransform, -3 + 1.5f * i, 1).gameObject;
			wire.GetComponent<Wire>().onCut = On(() => bomb.AddWire(wire));
		}

		HackingGame hacker = Make("Hacker", bombTransform, -3.5f, -1, 0, "cursor").AddComponent<HackingGame>();
		hacker.numberSpots = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			hacker.numberSpots[i] = Make("Spot" + i, bombTransform, -3.5f + i, -1.5f, 1).AddComponent<SpriteRenderer>().transform;
		}
		// digit0 to digit2 give one sprite for each of the three keys, and they are the same
		// Sprite objects the dials use.
		hacker.numberSprites = digits.Take(3).Select(Art).ToArray();
		hacker.correct = Art("correct");
		hacker.bomb = bomb;
		for (int i = 0; i < 3; i++)
		{
			// Copied for the same reason as flapNum.
			int number = i;
			GameObject key = Make("Key" + i, bombTransform, -3 + i, -3);
			Box(key, 0.8f);
			Click(key, () => hacker.Input(number));
		}
		// Socket at x -5, plug at -5.5, cable at -6; the returned socket's onPlugged starts the
		// game.
		hacker.rPlug = Cable("Hack", bombTransform, -5, -5.5f, -6);
		hacker.rPlug.onPlugged = On(hacker.StartGame);

		GameObject generatorObject = Make("Generator", bombTransform, 3, -2, 1, "generator");
		Box(generatorObject, 2);
		Generator generator = generatorObject.AddComponent<Generator>();
		SpriteChanger genDigit1 = Digit("GenDigit1", generatorObject.transform, 2.7f, -2.2f);
		SpriteChanger genDigit0 = Digit("GenDigit0", generatorObject.transform, 3.3f, -2.2f);
		// Index 0 is the right-hand digit at x 3.3; the bomb timer uses the same order.
		generator.timerNumbers = new[] { genDigit0, genDigit1 };
		generator.sparks = Make("Sparks", generatorObject.transform, 3, -0.8f, 0, "sparks");
		generator.sparks.SetActive(false);
		generator.bomb = bomb;
		Click(generatorObject, () => generator.AddToNumber(10));
		generator.receiverPlug = Cable("Power", bombTransform, 5, 5.5f, 6);

		GameObject cutters = Make("Cutters", null, 5.5f, 3.5f, 0, "cutters");
		Box(cutters, 0.4f);
		Movable movable = cutters.AddComponent<Movable>();
		WireCutters wireCutters = cutters.AddComponent<WireCutters>();
		// Click returns the Clickable, so a release here cuts first and then puts the cutters
		// down.
		Click(cutters, movable.PickUp).onRelease = On(wireCutters.Cut, movable.PutDown);

		//Inspector values that point at objects made later
		controller.bombsInLevel = 1;
		controller.endImage = endImage;
		controller.gameOverSprite = Art("gameOver");
		controller.defusedSprite = Art("defused");
		controller.black = black;
		// Activating the Fader here sends its deferred Awake.
		controller.onStart = On(() => faderObject.SetActive(true), phoneChanger.RandomizeColor);
		// Matches the code the phone's first line gives.
		suitcase.codeRequired = 1234;
		suitcase.padUI = pad;
		suitcase.bomb = bombObject;
		suitcase.trapWire = trapWire.gameObject;
		suitcase.openHandCursor = new Texture2D { name = "openHand" };
		suitcase.closedHandCursor = new Texture2D { name = "closedHand" };
		suitcase.boobytrapped = one;
		suitcase.onPadUnlock = On(() => phone.NextDialogue(1));
		suitcase.onUnlock = On(() => phone.NextDialogue(2));
		bomb.number = 60;
		bomb.timerNumbers = new[] { digit0, digit1 };
		bomb.sweat = new[] { sweat };
		bomb.explosion = explosion;
		// Wire3 comes before Wire1 and Wire2 is left out; on level 1 dirSpecific is set as well.
		bomb.wiresNeeded = new List<GameObject> { wires[3], wires[1] };
		bomb.dirSpecific = one;
		bomb.hackDone = false;
		bomb.overloadDone = false;
		bomb.onWin = On(() => controller.End(true));
		bomb.onLose = On(() => controller.End(false));
		// Goes to standard output, between the lines that Program's commands print.
		System.Console.WriteLine("Level " + level + " built");
	}

	#endregion
	#region Private Methods

	/// <summary>
	/// Blank placeholder art, one sprite a name.
	/// </summary>
	private static Sprite Art(string name)
	{
		// The first request for a name makes its sprite, and later requests return that same
		// object.
		if (!art.ContainsKey(name)) art[name] = new Sprite { name = name };
		return art[name];
	}

	/// <summary>
	/// An object at a place, under a parent, showing a sprite if one is named.
	/// </summary>
	private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string sprite = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		// Position is a world position, so parenting after placing does not move the object.
		go.transform.SetParent(parent);
		if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = Art(sprite);
		return go;
	}

	/// <summary>
	/// A box collider; a single number makes a square.
	/// </summary>
	private static void Box(GameObject go, float width, float height = 0)
	{
		// A height of 0 or less makes a square: Box(go, 1) gives 1x1, Box(go, 8, 6) gives 8x6.
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height > 0 ? height : width);
	}

	private static SpriteChanger Changer(GameObject go, params string[] sprites)
	{
		SpriteChanger changer = go.AddComponent<SpriteChanger>();
		changer.sprites = sprites.Select(Art).ToArray();
		return changer;
	}

	/// <summary>
	/// A digit showing "digit0", changed through its SpriteChanger.
	/// </summary>
	private static SpriteChanger Digit(string name, Transform parent, float x, float y)
	{
		// Every digit starts on digit0 and moves through all ten names.
		return Changer(Make(name, parent, x, y, 0, "digit0"), digits);
	}

	private static Wire MakeWire(string name, Transform parent, float x, float y)
	{
		// At z 1 a wire loses the mouse to any collider at z 0 that overlaps it.
		GameObject wire = Make(name, parent, x, y, 1, "wire");
		wire.tag = Tags.wire;
		Box(wire, 0.5f, 1);
		return wire.AddComponent<Wire>();
	}

	/// <summary>
	/// A socket, its plug and the cable between them; returns the socket.
	/// </summary>
	private static ReceivingPlug Cable(string name, Transform parent, float socketX, float plugX, float cableX)
	{
		// Sockets sit at y -1.5, plugs at -3.5 and cables at -4.5.
		GameObject socket = Make(name + "Socket", parent, socketX, -1.5f, 1);
		// Must come before the GetComponent below, which hands this collider to the plug.
		Box(socket, 1);
		ReceivingPlug receiver = socket.AddComponent<ReceivingPlug>();
		GameObject plugObject = Make(name + "Plug", parent, plugX, -3.5f, 0, "plug");
		Changer(plugObject, "plug", "plugged");
		Box(plugObject, 0.5f);
		Plug plug = plugObject.AddComponent<Plug>();
		plug.receivingPlug = socket.GetComponent<BoxCollider2D>();
		GameObject cable = Make(name + "Cable", parent, cableX, -4.5f);
		plug.wire = cable.AddComponent<WireScript>();
		// Both cable parts start at the cable's own point, each showing the "cable" sprite.
		plug.wire.wireX = Make(name + "CableX", cable.transform, cableX, -4.5f, 0, "cable").transform;
		plug.wire.wireY = Make(name + "CableY", cable.transform, cableX, -4.5f, 0, "cable").transform;
		plug.wire.wireWidth = 0.1f;
		Click(plugObject, plug.PickUp).onRelease = On(plug.PutDown);
		return receiver;
	}

	/// <summary>
	/// A Clickable whose onPress makes these calls.
	/// </summary>
	private static Clickable Click(GameObject go, params UnityAction[] onPress)
	{
		Clickable clickable = go.AddComponent<Clickable>();
		clickable.onPress = On(onPress);
		return clickable;
	}

	private static UnityEvent On(params UnityAction[] calls)
	{
		UnityEvent e = new UnityEvent();
		// Listeners run in argument order; with no calls the event does nothing.
		foreach (UnityAction call in calls) e.AddListener(call);
		return e;
	}

	#endregion
}
