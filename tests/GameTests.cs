/*
 * Drives the level through typed commands (click, press, move, release, wait), passing each one to
 * Program.Play, and then checks the results through the scripts' public fields, sprite names,
 * object activity and the loaded level. Each test starts from a fresh Program.Start plus a 0.1
 * wait. The helpers build on one another: Unlock dials and opens the pad and flaps, Drag pulls the
 * case through its stages, and Open combines them and cuts a trap wire first where one exists.
 * Carry is press, move, release; Cut, Hack and Overload are all built on it. Parallel runs are
 * switched off because every test shares the engine's static state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Game tests.
/// Each test plays the example's level through the commands a user types, and checks what the scripts did.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Dials 1234: each dial clicked as often as its digit.
	/// </summary>
	private static readonly string[] code = { "click Dial0", "click Dial1", "click Dial1", "click Dial2", "click Dial2", "click Dial2", "click Dial3", "click Dial3", "click Dial3", "click Dial3" };

	/// <summary>
	/// xUnit builds a new instance for every test, so each test begins from a restarted program.
	/// The 0.1 wait here matches the one LoadLevel adds after a load.
	/// </summary>
	public GameTests()
	{
		Program.Start();
		Play("wait 0.1");
	}

	#region Playing

	[Fact]
	public void DialsFlapsAndDragOpenTheSuitcase()
	{
		Suitcase suitcase = Get<Suitcase>("Suitcase");
		Play(code);
		// The clicks in code are one on Dial0, two on Dial1, three on Dial2 and four on Dial3,
		// which reads as 1234.
		Assert.Equal(1234, suitcase.codeWritten);
		Play("click PadButton");
		Assert.True(suitcase.padOpen);
		Assert.False(suitcase.padUI.activeSelf);
		// Both flaps have to be clicked; unlocked is only checked after the second one.
		Play("click Flap1", "click Flap2");
		Assert.True(suitcase.unlocked);
		Assert.Equal("flapOpen", SpriteOf("Flap2"));

		Play("move Suitcase");
		Assert.Equal("openHand", Host.cursor.name);
		Play("press Suitcase");
		Assert.Equal("closedHand", Host.cursor.name);
		// Each y position in moves is paired with the stage expected there: -0.5 gives case0 and
		// 2.5 gives case3. The bomb should be visible from i = 2 onward, which is case2.
		string[] stages = { "case0", "case1", "case2", "case3" }, moves = { "-0.5", "0.5", "1.5", "2.5" };
		for (int i = 0; i < 4; i++)
		{
			Play("move 0 " + moves[i]);
			Assert.Equal(stages[i], suitcase.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(i >= 2, suitcase.bomb.activeSelf);
		}
		// The cursor is already null after the last move, even though no release was played.
		Assert.Null(Host.cursor);
	}

	[Fact]
	public void BombCountsDownAndExplodesAtZero()
	{
		Open();
		Bomb bomb = Get<Bomb>("Bomb");
		// The two digits start out reading 6 and 0.
		Assert.Equal("digit6", SpriteOf("Digit1"));
		Assert.Equal("digit0", SpriteOf("Digit0"));
		Play("wait 10");
		Assert.Equal("digit5", SpriteOf("Digit1"));
		// The units digit is expected to be one past bomb.number and to wrap, so a number of 9
		// gives digit0.
		Assert.Equal("digit" + (bomb.number + 1) % 10, SpriteOf("Digit0"));
		Assert.True(Get<ParticleSystem>("Sweat").emissionRate > 2);

		// Together with the earlier 10, this makes 62 seconds, past the 60 that the digits first
		// showed.
		Play("wait 52");
		Assert.True(bomb.explosion.activeSelf);
		Assert.Equal("gameOver", Get<Image>("EndImage").sprite.name);
	}

	[Fact]
	public void CuttersDefuseInAnyOrderAndLoadTheNextLevel()
	{
		Open();
		Hack();
		Overload();
		Cut("Wire3");
		// The digit is found before the last cut because the checks at 203 and 208 show that Find
		// returns null for inactive objects. A blinking digit could therefore not be found later.
		GameObject digit = GameObject.Find("Digit0");
		Cut("Wire1");
		Assert.Equal("defused", Get<Image>("EndImage").sprite.name);
		bool blinked = false;
		// There are 45 steps of 0.02, or 0.9 s. The digit only needs to be hidden in one of those
		// frames. The 0.2 wait after the loop brings the total to 1.1 s, at which point level 1
		// must be loaded.
		for (int i = 0; i < 45; i++)
		{
			Play("wait 0.02");
			blinked |= !digit.activeSelf;
		}
		Assert.True(blinked);
		Play("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelOneWantsTheTrapCutAndTheWiresInOrder()
	{
		LoadLevel(1);
		Suitcase suitcase = Get<Suitcase>("Suitcase");
		Unlock();
		// Pulling only to case1 and then releasing brings the trap wire into view without reaching
		// stage three.
		Play("press Suitcase", "move 0 -0.5", "move 0 0.5", "release");
		Assert.True(suitcase.trapWire.activeSelf);
		Cut("TrapWire");
		Assert.False(suitcase.boobytrapped);
		Drag();
		Bomb bomb = Get<Bomb>("Bomb");
		Assert.False(bomb.explosion.activeSelf);

		Hack();
		Overload();
		// On this level too, the order is Wire3 and then Wire1.
		Cut("Wire3");
		Cut("Wire1");
		Assert.True(bomb.diffused);
	}

	[Fact]
	public void PlugSnapsIntoItsSocketAndStretchesTheCable()
	{
		Open();
		Carry("HackPlug", "HackSocket");
		Assert.True(Get<ReceivingPlug>("HackSocket").isPlugged);
		Assert.Equal("plugged", SpriteOf("HackPlug"));
		// An L from the cable's start (-6, -4.5) up to y -1.5, then across to the socket at x -5.
		Transform y = GameObject.Find("HackCableY").transform, x = GameObject.Find("HackCableX").transform;
		// y is centred halfway between -4.5 and -1.5, so y = -3. x is centred halfway between -6
		// and -5, so x = -5.5.
		Assert.Equal((-6f, -3f), (y.position.x, y.position.y));
		Assert.Equal((-5.5f, -1.5f), (x.position.x, x.position.y));
		// The scales are the segment lengths, 3 and 1, times 0.7777. The trailing 3 is the number
		// of decimal places compared.
		Assert.Equal(3 * 0.7777f, y.localScale.y, 3);
		Assert.Equal(0.7777f, x.localScale.x, 3);
	}

	[Fact]
	public void TypingEachSpotsNumberFinishesTheHack()
	{
		Open();
		Hack();
		Assert.True(Get<Bomb>("Bomb").hackDone);
	}

	[Fact]
	public void GeneratorPumpedAbove99OverloadsTheBomb()
	{
		Open();
		Overload();
		Assert.True(Get<Bomb>("Bomb").overloadDone);
		Assert.True(Get<Generator>("Generator").sparks.activeSelf);
	}

	[Fact]
	public void LampSwitchesTheLightsOffAndOn()
	{
		GameObject black = Get<GameController>("GameController").black;
		Play("click Lamp");
		Assert.True(black.activeSelf);
		// Find returns null for inactive objects, so a null result means LampOn is hidden.
		Assert.Null(GameObject.Find("LampOn"));
		Assert.NotNull(GameObject.Find("LampOff"));
		Play("click Lamp");
		Assert.False(black.activeSelf);
		Assert.NotNull(GameObject.Find("LampOn"));
		Assert.Null(GameObject.Find("LampOff"));
	}

	[Fact]
	public void PhoneSendsTheNextLineAsTheCaseOpens()
	{
		Phone phone = Get<Phone>("Phone");
		Text text = Get<Text>("PhoneText");
		// The expected size is 11, not the Text default of 14.
		Assert.Equal(11, text.fontSize);
		Assert.Equal(phone.dialogue[0], text.text);
		Play(code);
		Play("click PadButton");
		Assert.Equal(phone.dialogue[1], text.text);
		Play("click Flap1", "click Flap2");
		Assert.Equal(phone.dialogue[2], text.text);

		LoadLevel(1);
		phone = Get<Phone>("Phone");
		text = Get<Text>("PhoneText");
		// At 4.8 s the text is still empty. By 5.2 s it holds one of the dialogue lines.
		Play("wait 4.8");
		Assert.Equal("", text.text);
		Play("wait 0.4");
		Assert.Contains(text.text, phone.dialogue);
	}

	[Fact]
	public void FaderSitsFirstOnTheCanvasAndFadesOutOrIn()
	{
		Transform fader = GameObject.Find("Fader").transform;
		Assert.Same(GameObject.Find("Canvas").transform, fader.parent);
		// Alpha is 1 at 0.8 s and 0 by 3.3 s.
		Assert.Equal(0, fader.GetSiblingIndex());
		Play("wait 0.8");
		Assert.Equal(1, fader.GetComponent<Image>().color.a);
		Play("wait 2.5");
		Assert.Equal(0, fader.GetComponent<Image>().color.a);

		// Fading in starts from invisible.
		GameObject fadeIn = new GameObject("FadeIn");
		fadeIn.AddComponent<RectTransform>();
		Image image = fadeIn.AddComponent<Image>();
		// Here the result reverses: alpha is 0 at 0.8 s and 1 by 3.3 s.
		fadeIn.AddComponent<Fader>().Setup(true, 2, 1, null, new Color(0, 0, 0, 1));
		Play("wait 0.8");
		Assert.Equal(0, image.color.a);
		Play("wait 2.5");
		Assert.Equal(1, image.color.a);
	}

	[Fact]
	public void MusicSurvivesTheNextLevel()
	{
		GameObject music = GameObject.Find("Music");
		LoadLevel(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Same(music, GameObject.Find("Music"));
	}

	[Fact]
	public void SpriteChangerWrapsAndRandomizesOnlyTheHue()
	{
		// Nine clicks reach digit9, and the tenth wraps around to digit0.
		for (int i = 0; i < 9; i++) Play("click Dial0");
		Assert.Equal("digit9", SpriteOf("Dial0"));
		Play("click Dial0");
		Assert.Equal("digit0", SpriteOf("Dial0"));
		Color color = Get<SpriteRenderer>("Phone").color;
		Assert.Equal(1, color.a);
		// Alpha stays 1, while the colour must differ from plain white.
		Assert.NotEqual((1f, 1f, 1f), (color.r, color.g, color.b));
	}

	#endregion
	#region Rules

	[Fact]
	public void PadWantsTheRightCodeBeforeTheFlapsMove()
	{
		Suitcase suitcase = Get<Suitcase>("Suitcase");
		Play("click Flap1");
		Assert.False(suitcase.flapOneOpen);
		Assert.Equal("flapClosed", SpriteOf("Flap1"));
		// A single click on Dial0 gives a wrong code, so the pad stays closed.
		Play("click Dial0", "click PadButton");
		Assert.False(suitcase.padOpen);
		Assert.True(suitcase.padUI.activeSelf);
	}

	/// <summary>
	/// On level 1 the wires must be cut in order, so cutting Wire1 first is wrong there.
	/// </summary>
	[Theory]
	[InlineData(0, "Wire2")]
	[InlineData(1, "Wire1")]
	public void WrongWireExplodesAndReloadsTheLevel(int level, string wire)
	{
		LoadLevel(level);
		Open();
		Bomb bomb = Get<Bomb>("Bomb");
		Cut(wire);
		Assert.True(bomb.explosion.activeSelf);
		Assert.Equal("gameOver", Get<Image>("EndImage").sprite.name);
		// At 4.8 s the case still shows case3. By 5.2 s the same level has reloaded and the case
		// is back to case0.
		Play("wait 4.8");
		Assert.Equal("case3", SpriteOf("Suitcase"));
		Play("wait 0.4");
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal("case0", SpriteOf("Suitcase"));
	}

	[Fact]
	public void WiresWinOnlyOnceHackAndOverloadAreDone()
	{
		Open();
		Bomb bomb = Get<Bomb>("Bomb");
		int wins = 0;
		// onWin is counted so the extra Generator click at the end can show that the win fires
		// only once.
		bomb.onWin.AddListener(() => wins++);
		Cut("Wire3");
		Cut("Wire1");
		// Wires cut before the hack and the overload do not count yet. diffused only becomes true
		// once the overload is also done.
		Assert.False(bomb.diffused);
		Hack();
		Assert.False(bomb.diffused);
		Overload();
		Assert.True(bomb.diffused);
		Play("click Generator");
		Assert.Equal(1, wins);
	}

	[Fact]
	public void HackingKeysNeedThePlugAndAWrongKeyStartsOver()
	{
		Open();
		HackingGame hacker = Get<HackingGame>("Hacker");
		Play("click Key" + hacker.numbers[0]);
		Assert.NotEqual("correct", SpriteOf("Spot0"));
		Carry("HackPlug", "HackSocket");
		Play("click Key" + hacker.numbers[0]);
		Assert.Equal("correct", SpriteOf("Spot0"));
		// (n + 1) % 3 picks a key other than the right one; for example, a number of 2 gives Key0.
		// The wrong key returns Spot0 to its digit sprite.
		Play("click Key" + (hacker.numbers[0] + 1) % 3);
		Assert.Equal("digit" + hacker.numbers[0], SpriteOf("Spot0"));
	}

	[Fact]
	public void PlugsOnlyWorkInTheirSocket()
	{
		Open();
		// "2 2" is a point rather than the socket, so the plug keeps its "plug" sprite and the
		// pumping that follows overloads nothing.
		Carry("PowerPlug", "2 2");
		Assert.False(Get<ReceivingPlug>("PowerSocket").isPlugged);
		Assert.Equal("plug", SpriteOf("PowerPlug"));
		for (int i = 0; i < 12; i++) Play("click Generator");
		Assert.False(Get<Bomb>("Bomb").overloadDone);
	}

	[Fact]
	public void UncutBoobytrapExplodesAtStageThree()
	{
		LoadLevel(1);
		Unlock();
		Drag();
		Assert.True(Get<Bomb>("Bomb").explosion.activeSelf);
		Assert.Equal("gameOver", Get<Image>("EndImage").sprite.name);
	}

	#endregion
	#region Helpers

	private static void Play(params string[] lines)
	{
		foreach (string line in lines) Program.Play(line);
	}

	private static T Get<T>(string name)
	{
		// If Find returns null because the object is missing or inactive, calling GetComponent on
		// it throws.
		return GameObject.Find(name).GetComponent<T>();
	}

	private static string SpriteOf(string name)
	{
		return Get<SpriteRenderer>(name).sprite.name;
	}

	private static void LoadLevel(int level)
	{
		// The same 0.1 wait as in the constructor runs before anything is checked.
		Application.LoadLevel(level);
		Play("wait 0.1");
	}

	/// <summary>
	/// Dials 1234, opens the pad and both flaps.
	/// </summary>
	private static void Unlock()
	{
		Play(code);
		Play("click PadButton", "click Flap1", "click Flap2");
	}

	/// <summary>
	/// Drags the unlocked case through its four stages.
	/// </summary>
	private static void Drag()
	{
		Play("press Suitcase", "move 0 -0.5", "move 0 0.5", "move 0 1.5", "move 0 2.5", "release", "wait 0.04");
	}

	/// <summary>
	/// Unlocks and drags the case open, cutting the trap wire first where there is one.
	/// </summary>
	private static void Open()
	{
		Unlock();
		// On a trapped case, Open first pulls only to case1 so the trap wire shows, cuts it, and
		// then drags the whole way.
		if (Get<Suitcase>("Suitcase").boobytrapped)
		{
			Play("press Suitcase", "move 0 -0.5", "move 0 0.5", "release");
			Cut("TrapWire");
		}
		Drag();
	}

	/// <summary>
	/// Plugs the hacking cable in and types each spot's number as the cursor reaches it.
	/// </summary>
	private static void Hack()
	{
		HackingGame hacker = Get<HackingGame>("Hacker");
		Carry("HackPlug", "HackSocket");
		// For each of the three spots, this waits in 0.02 s steps until the hacker's x exactly
		// equals the spot's x, for at most 300 steps (6 s). It then types that spot's number. The
		// 1.6 s wait at the end follows the last key.
		for (int k = 0; k < 3; k++)
		{
			float spot = hacker.numberSpots[k].position.x;
			for (int i = 0; i < 300 && hacker.transform.position.x != spot; i++) Play("wait 0.02");
			Play("click Key" + hacker.numbers[k]);
		}
		Play("wait 1.6");
	}

	/// <summary>
	/// Plugs the power cable in and pumps the generator.
	/// </summary>
	private static void Overload()
	{
		Carry("PowerPlug", "PowerSocket");
		// Twelve clicks on the generator.
		for (int i = 0; i < 12; i++) Play("click Generator");
	}

	/// <summary>
	/// Drags an object to a name or to "X Y", and lets go there.
	/// </summary>
	private static void Carry(string what, string to)
	{
		// to is either an object's name or two coordinates such as "2 2".
		Play("press " + what, "move " + to, "release");
	}

	private static void Cut(string wire)
	{
		Carry("Cutters", wire);
	}

	#endregion
}
