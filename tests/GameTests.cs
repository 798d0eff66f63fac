/*
 * Drives the whole game through Example.Line, one input line at a time, and checks what it prints
 * and the statics it leaves in Main, General, PlayerPrefs and Time. Run slices the captured
 * console so each assertion sees only the text of its own lines. Launch, Ready2p, Spawn and Swing
 * build on Run to reach a menu, a started round, a chosen creature or one hammer stroke. Each
 * frame is 0.02 s, so "x50" is one second of game time. The tests share static engine and game
 * state, so parallel runs are off and the constructor resets the seed, the low-end flag and the
 * prefs file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game through the example, as a player would, with its own PlayerPrefs file.
public partial class GameTests : IDisposable {
	/// <summary>
	/// Receives all console output of the test; Run reads it by offset.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// A new, empty temp file: PlayerPrefs reads an empty file as holding no keys, so every GetInt
	/// starts at 0.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	public GameTests() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		// A fixed seed gives each test the same sequence of random creature types and times.
		UnityEngine.Random.seed = 7;
		Main.isLowend = false;
		Console.SetOut(output);
	}

	public void Dispose() { File.Delete(prefs); }

	string Run(params string[] lines) {
		// The offset keeps earlier output out, so the result holds only what these lines print.
		int from = output.ToString().Length;
		foreach (var line in lines)
			Example.Line(line);
		return output.ToString().Substring(from);
	}

	string Launch() {
		Example.Start();
		// 43 frames, 0.86 s: by then the splash has loaded SceneMain and the menu's scripts have
		// started, as Job02's output shows.
		return Run("x42", "");
	}

	// A two-player round with both players ready, after the first mole has risen.
	string Ready2p() {
		Launch();
		// A start2p message, then one frame with both ready keys held, then 120 frames (2.4 s).
		return Run("start2p", "UpArrow W", "x120");
	}

	/// <summary>
	/// Find gives a blank object for an unknown name, and GetComponent gives null for a game script
	/// the object lacks.
	/// </summary>
	static T Get<T>(string name) where T : Component, new() { return GameObject.Find(name).GetComponent<T>(); }
	static General G { get { return Get<General>("Main Camera"); } }

	// Brings up creatures until one of that type is up, with or without the helmet where asked.
	void Spawn(int type, bool? helmet = null) {
		// Each try is one frame that sends randomizeType; after 500 tries the test fails rather
		// than looping forever.
		for (int tries = 0; tries < 500; tries++) {
			Run("randomizeType");
			if (Main.moleType == type && (helmet == null || GameObject.Find("Helmet").activeSelf == helmet))
				return;
		}
		Assert.Fail("no such creature came up");
	}

	/// <summary>
	/// Ten frames with the key held, then ten without, so the first frame of the next Swing is
	/// again a GetKeyDown.
	/// </summary>
	string Swing(string key = "UpArrow") { return Run(key + " x10", "x10"); }

	[Fact]
	public void Job01_SplashWaitsThenLoadsSceneMainOnceAt60Fps() {
		// Cleared first, so the last check proves that the splash sets 60.
		Application.targetFrameRate = 0;
		Example.Start();
		Assert.DoesNotContain("loads level", Run("x40"));
		// Between frames 41 and 100 after boot, the level load is logged exactly once.
		Assert.Single(Run("x60").Split('\n'), l => l.Contains("loads level SceneMain"));
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void Job02_MenuShowsMusicHighScoreOfTheModeAndAnchors() {
		PlayerPrefs.SetInt("highscore", 42);
		PlayerPrefs.SetInt("highscoreQuick", 7);
		var menu = Launch();
		Assert.Contains("MainMenu: plays MainMenuIn", menu);
		Assert.Contains("sound music1 (loops)", menu);
		Assert.Contains("Normal/Text: 42", menu);
		// The anchors follow the screen's aspect: 1024 / 768 × 7.2 = 9.6, positive for GUIP1 and
		// negative for MMGC.
		Assert.Equal(1024f / 768 * 7.2f, GameObject.Find("GUIP1").transform.localPosition.x, 3);
		Assert.Equal(-1024f / 768 * 7.2f, GameObject.Find("MMGC").transform.localPosition.x, 3);

		PlayerPrefs.SetInt("quickOn", 1);
		PlayerPrefs.SetInt("musicOff", 1);
		// Launch rebuilds the scene, so the changed prefs are read from scratch.
		menu = Launch();
		Assert.Contains("Quick/Text: 7", menu);
		Assert.DoesNotContain("Normal/Text", menu);
		Assert.DoesNotContain("music1", menu);
	}

	[Fact]
	public void Job03_OnePlayerGameStartsOnceBothAreReady() {
		Launch();
		Assert.Contains("Ready: plays ReadyIn", Run("Alpha1"));
		Assert.True(Main.aiOn && Main.p2ready);
		// Player two's readiness alone starts nothing for 60 frames.
		Assert.DoesNotContain("Go: plays Go", Run("x60"));
		// The empty line gives one more frame for Go to show.
		Assert.Contains("Go: plays Go", Run("UpArrow", ""));
		// The first mole rises between 48 and 118 frames (0.96 to 2.36 s) after that.
		Assert.DoesNotContain("Mole: shown", Run("x48"));
		Assert.Contains("Mole: shown", Run("x70"));
	}

	[Fact]
	public void Job04_TwoPlayerGameEachReadiesWithHisOwnKey() {
		Launch();
		Run("start2p");
		Assert.False(Main.aiOn);
		var p1 = Run("DownArrow", "x5");
		Assert.Contains("ButtonP1/Check: plays ArrowReady", p1);
		Assert.DoesNotContain("Go: plays Go", p1);
		// S readies player two, and once both players are ready the round starts.
		var p2 = Run("S", "");
		Assert.Contains("ButtonP2/Check: plays ArrowOut", p2);
		Assert.Contains("Go: plays Go", p2);
	}

	[Fact]
	public void Job05_HitsScorePerfectAndComboAndTheScoreCountsUp() {
		Ready2p();
		// The swing starts in the same frame that randomizeType is sent; a hit this soon counts as
		// perfect and scores 10.
		var perfect = Run("randomizeType UpArrow x10", "x5");
		Assert.Contains("PerfectP1: plays PerfectP1", perfect);
		Assert.Contains("AmountP1: $10", perfect);
		Assert.Equal(10, Main.scoreP1);

		// Waiting 20 frames (0.4 s) before the swing loses the perfect bonus; the second hit in a
		// row is worth 2, taking the score from 10 to 12.
		var late = Run("randomizeType x20", "UpArrow x10", "x5");
		Assert.DoesNotContain("PerfectP1: plays PerfectP1", late);
		Assert.Contains("ComboP1: COMBO X 2", late);
		Assert.Equal(12, Main.scoreP1);
		var all = output + Run("x10");
		// The display counts up one point at a time, so each value from 1 to 12 is printed.
		for (int n = 1; n <= 12; n++)
			Assert.Contains(" ScoreP1: " + n + "\n", all);
	}

	[Fact]
	public void Job06_CreaturesBunnyLongMoleAndHelmet() {
		Ready2p();
		Spawn(1);
		// Left alone, a type 1 creature is sent down by its timer within 61 frames.
		Assert.Contains("MoleContainer: plays MoleDownTimed", Run("x61"));
		Run("x150");
		Spawn(1);
		Main.scoreP1 = 20;
		Main.comboP1 = 3;
		// Hitting type 1 is an error: a score of 20 drops to 10 and the combo resets.
		Assert.Contains("OopsP1: plays PerfectP1", Swing());
		Assert.Equal(10, Main.scoreP1);
		Assert.Equal(0, Main.comboP1);

		Run("x150");
		Spawn(2);
		Main.scoreP1 = 0;
		// A type 2 creature takes 20 hits worth 1 each and pays 20 more on the 21st, which ends
		// the score at 40.
		for (int i = 0; i < 20; i++)
			Swing();
		Assert.Equal(20, Main.scoreP1);
		Assert.Contains("LongP1: plays PerfectP1", Swing());
		Assert.Equal(40, Main.scoreP1);
		Run("x150");

		Spawn(0, true);
		// With the helmet on, a hit knocks the helmet off but scores nothing and leaves the
		// creature up.
		var helmet = Swing();
		Assert.Contains("Helmet: plays HelmetDrop", helmet);
		Assert.Equal(40, Main.scoreP1);
		Assert.True(Main.moleAlive);
	}

	[Fact]
	public void Job07_AMissShowsAfterTheFirstSecondAndBreaksTheCombo() {
		Launch();
		Run("start2p", "UpArrow W");
		Main.comboP1 = 3;
		// A miss within the first second is not shown, yet it still resets the combo.
		Assert.DoesNotContain("MissP1", Swing());
		Assert.Equal(0, Main.comboP1);
		Main.comboP1 = 3;
		// The 20 frames of the first swing plus these 40 put the next swing 1.2 s after the ready
		// line.
		Run("x40");
		Assert.Contains("MissP1: plays ComboP1", Swing());
		Assert.Equal(0, Main.comboP1);
	}

	[Fact]
	public void Job08_TheComputerPlaysPlayerTwo() {
		Launch();
		// 1500 frames is 30 s of play.
		Run("start1p", "UpArrow", "x1500");
		Assert.True(Main.scoreP2 > 0);
	}

	[Fact]
	public void Job09_RoundClockCountsDownAndTicksAtTheEnd() {
		Launch();
		var start = Run("start1p");
		Assert.Contains("Clock: 1:30", start);
		Assert.Contains("PauseButton: plays PauseButtonIn", start);
		Run("UpArrow", "x1000");
		// 1000 frames is 20 s, so the clock reads 69 or 70 of 90, depending on the frame in which
		// the round's timer began.
		Assert.InRange(G.clock, 69, 70);
		// 3500 frames covers the remaining 70 s.
		var end = Run("x3500");
		Assert.Contains("Clock: 1:05", end);
		// tick1 is not heard before the clock shows 0:11.
		Assert.DoesNotContain("tick1", end.Substring(0, end.IndexOf("Clock: 0:11")));
		Assert.Contains("sound tick2", end);
		Assert.Contains("Clock: 0:00", end);
		Assert.Contains("PauseButton: plays PauseButtonOut", end);
	}

	[Fact]
	public void Job10_RoundEndSavesReportsAndShowsTheRecord() {
		PlayerPrefs.SetInt("quickOn", 1);
		Launch();
		// 940 frames, 18.8 s, leaves about a second of the 20-second quick round, so the forced
		// score of 30 is the one the round end records.
		Run("start1p", "UpArrow", "x940");
		Main.scoreP1 = 30;
		var end = Run("x20");
		Assert.Contains("WinCurtainBlue: plays WinCurtainFadeIn", end);
		Assert.Contains("GOBlueWins: plays WinsIn", end);
		Assert.Contains("sound party1", end);
		Assert.Contains("GOTimeIsUp: plays TimeIsUp", end);
		Assert.Contains("GOMenuButton: plays MenuButtonIn", end);
		Assert.Contains("page call kongregate.stats.submit(HighScoreQuick, 30)", end);
		Assert.Equal(30, PlayerPrefs.GetInt("highscoreQuick"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement1"));
		// startWin is sent as an animation event would be, and the new record brings up the record
		// banner.
		Assert.Contains("Record: plays RecordShow", Run("startWin"));
	}

	[Fact]
	public void Job11_PauseResumeQuitAndBackToTheMenu() {
		Launch();
		Run("start1p", "UpArrow", "x100");
		Run("P");
		// P pauses by setting timeScale to 0. Engine.Frame then gives deltaTime 0 and skips
		// FixedUpdate and physics, so the clock and moleAliveTime stand still.
		Assert.Equal(0, Time.timeScale);
		int clock = G.clock;
		float alive = Main.moleAliveTime;
		Assert.DoesNotContain("Clock:", Run("x200"));
		Assert.Equal(alive, Main.moleAliveTime);
		Main.scoreP1 = 5;
		Run("resume", "x100");
		Assert.Equal(1, Time.timeScale);
		// 100 frames at normal speed is 2 s, so the clock is 2 lower.
		Assert.Equal(clock - 2, G.clock);
		Run("Escape");
		Assert.Equal(0, Time.timeScale);
		// The empty frame releases Escape, so the next Escape is a fresh press that unpauses.
		Run("", "Escape");
		Assert.Equal(1, Time.timeScale);
		var menu = Run("quit", "");
		Assert.Contains("MainMenu: plays MainMenuIn", menu);
		// Quitting shows a score of 0 even though scoreP1 was set to 5.
		Assert.Contains(" ScoreP1: 0\n", menu);
		Assert.True(Main.menuOn && !Main.gameOn);
	}

	[Fact]
	public void Job12_OptionsToggleSoundMusicAndQuickWithTheirChecks() {
		Launch();
		Assert.Contains("MainMenu: plays MenuOptions", Run("openOptions"));
		var sfx = Run("toggleSFX", "");
		Assert.Equal(1, PlayerPrefs.GetInt("sfxOff"));
		// SMSFX/0 is the object named 0 under SMSFX; Engine.Log adds the parent's name because
		// several objects share that name.
		Assert.Contains("SMSFX/0: renderer on", sfx);
		// With effects off, a button click plays no sound.
		Assert.DoesNotContain("sound", Run("openWWW"));
		Assert.Contains("stops music1", Run("toggleMusic", ""));
		Assert.Contains("sound music1", Run("toggleMusic", ""));
		Assert.Contains("SMQuick/1: renderer on", Run("toggleQuick", ""));
		Assert.Contains("Quick: shown", Run("openMenuBack"));
		Run("start1p");
		// Quick mode gives a 20-second round.
		Assert.Equal(20, G.clockMax);
	}

	[Fact]
	public void Job13_ChangeScoreSwitchesTheMenuHighScore() {
		PlayerPrefs.SetInt("highscoreQuick", 9);
		Launch();
		var quick = Run("changeScore", "");
		Assert.Contains("Normal: hidden", quick);
		Assert.Contains("Quick/Text: 9", quick);
		Assert.Contains("Normal: shown", Run("changeScore"));
	}

	[Fact]
	public void Job14_LinksOpenTheSites() {
		Launch();
		var links = Run("openWWW openAS openFB");
		Assert.Contains("opens http://www.gamestudio.example", links);
		Assert.Contains("opens https://itunes.apple.com/", links);
		Assert.Contains("opens http://www.facebook.com/", links);
	}

	[Fact]
	public void Job15_ThePortalIsAskedForAndAnswers() {
		Assert.Contains("kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded')", Launch());
		Run("OnKongregateAPILoaded");
		Assert.True(Get<Kong>("Kong").isKongregate);
	}

	[Fact]
	public void Job16_SoundSourcesMutingAndQuieterMusic() {
		Launch();
		var sources = GameObject.Find("AudioManager").GetComponents<AudioSource>();
		Assert.Equal(25, sources.Length);
		// Index 24 holds applause2, and sources 0 and 15 loop.
		Assert.Equal("applause2", sources[24].clip.name);
		Assert.True(sources[0].loop && sources[15].loop);
		Run("start1p", "x10");
		// The stub's AudioSource counts a sound as playing only while it loops, so source 16 is
		// made to loop; that lets the lower volume of source 15, 0.4 × 0.6 = 0.24, be checked.
		sources[16].loop = true;
		Run("UpArrow", "");
		Assert.Equal(0.4f * 0.6f, sources[15].volume, 4);

		PlayerPrefs.SetInt("sfxOff", 1);
		// PlaySound reads sfxOff from PlayerPrefs at each call, so changing the key takes effect
		// at once.
		AudioManager.PlaySound(1);
		Assert.DoesNotContain("sound punch", output.ToString());
		PlayerPrefs.SetInt("sfxOff", 0);
		AudioManager.PlaySound(1);
		Assert.Contains("sound punch", output.ToString());
	}

	[Fact]
	public void Job17_SceneDressing() {
		Launch();
		Assert.Equal(0.4f, GameObject.Find("CloudContainer1").animation["Cloud1"].speed);
		var speeds = new[] { "Thing1", "Thing2", "ThingBigger1" }.Select(n => GameObject.Find(n).animation["ThingStretch"].speed);
		Assert.All(speeds, s => Assert.InRange(s, 0.85f, 1f));
		// Three distinct speeds show that each thing draws its own random value between 0.85 and
		// 1.
		Assert.Equal(3, speeds.Distinct().Count());
		var thing = GameObject.Find("Thing3").transform;
		var place = thing.localPosition;
		// Moved away so the check after start1p can show the round puts it back in its place.
		thing.localPosition = new Vector3(5, 5, 0);
		Get<AlphaHandle>("WinCurtainRed").a = 0.5f;
		Assert.Contains("sound horn", Run("logoSound"));
		// In the menu the blink sound stays silent.
		Assert.DoesNotContain("sound blink", Run("randomizeType blinkSound"));
		// AlphaHandle copies its a value to the sprite's alpha.
		Assert.Equal(0.5f, Get<tk2dSprite>("WinCurtainRed").color.a);

		Run("start1p");
		Assert.Equal(place.x, thing.localPosition.x);
		Assert.Contains("ButtonP1: plays ButtonBounce", Run("bounceButtons"));
		Run("UpArrow", "randomizeType");
		Assert.Contains("sound blink", Run("blinkSound"));

		Main.isLowend = true;
		Launch();
		// On low-end devices the connector's spring is removed.
		Assert.Empty(GameObject.Find("ThingConnector").GetComponents<SpringJoint>());
	}

	[Fact]
	public void KarateSoundPlaysOneOfTheThreeKarateClipsUnlessEffectsAreOff() {
		Launch();
		Assert.Matches("sound karate[123]", Run("playKarate"));
		PlayerPrefs.SetInt("sfxOff", 1);
		// With effects off, no karate clip plays.
		Assert.DoesNotContain("sound", Run("playKarate"));
	}
}
