/*
 * Tests game rules through the shared GameTests helpers: each test launches or readies a game,
 * drives it with Run command strings made of key names, frame counts such as "x50" and named
 * actions, then checks the static Main fields, PlayerPrefs or the text Run returns.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public partial class GameTests {
	[Fact]
	public void GetHitIgnoresAHammerThatMissedAndACreatureAlreadyDown() {
		Ready2p();
		Spawn(0, false);
		var mole = Get<Mole>("Mole");
		var hammer = Get<Hammer>("Hammer1");
		// While the hammer is marked as missed, getHit scores 0 and leaves the creature alive.
		hammer.hasMissed = true;
		Assert.Equal(0, mole.getHit(true, false));
		Assert.True(Main.moleAlive);
		hammer.hasMissed = false;
		Assert.Equal(2, mole.getHit(true, false));
		Assert.False(Main.moleAlive);
		Assert.Equal(0, mole.getHit(false, false));
	}

	[Fact]
	public void AfterThreeMolesTheCreatureIsAMoleLongMoleOrBunnySeventyTenTwentyAndTheFirstHasNoHelmet() {
		Launch();
		Run("start2p");
		var counts = new int[3];
		for (int i = 0; i < 1000; i++) {
			Run("randomizeType");
			// The first three draws after start2p must all be type 0.
			Assert.True(i >= 3 || Main.moleType == 0);
			counts[Main.moleType]++;
		}
		// Over 1000 draws, the ranges allow about 700 of type 0, 200 of type 1 and 100 of type 2,
		// each give or take up to 50.
		Assert.InRange(counts[0], 650, 750);
		Assert.InRange(counts[2], 70, 130);
		Assert.InRange(counts[1], 160, 240);
		for (int i = 0; i < 50; i++) {
			// Restarting before each draw keeps every draw among the first three, so the helmet
			// stays inactive.
			Run("start2p randomizeType");
			Assert.False(GameObject.Find("Helmet").activeSelf);
		}
	}

	[Fact]
	public void APerfectHitNeedsARestedHammerAndAHitBreaksTheOtherPlayersCombo() {
		Ready2p();
		// With no creature alive, the first swing misses, so the next hit comes from a hammer that
		// has not rested.
		Main.moleAlive = false;
		Assert.Contains("MissP1: plays", Swing());
		Main.comboP2 = 3;
		var hit = Run("randomizeType UpArrow x10");
		Assert.DoesNotContain("PerfectP1: plays", hit);
		Assert.Equal(1, Main.scoreP1);
		Assert.Equal(0, Main.comboP2);
	}

	string EndRound(string start, int p1, int p2) {
		Launch();
		Run(start, "UpArrow W");
		// The game stops 60 frames short of the G.clockMax-based length, so the scores set here
		// decide the result once the last 80 frames pass.
		Run("x" + (G.clockMax * 50 - 60));
		Main.scoreP1 = p1;
		Main.scoreP2 = p2;
		return Run("x80");
	}

	[Fact]
	public void RoundEndsRedOrTieAndKeepsTheHighScoreOfItsModeOnlyAgainstTheComputer() {
		PlayerPrefs.SetInt("highscoreQuick", 50);
		PlayerPrefs.SetInt("quickOn", 1);
		var red = EndRound("start1p", 10, 40);
		Assert.Contains("GORedWins: plays WinsIn", red);
		Assert.Contains("sound applause2", red);
		Assert.DoesNotContain("party1", red);
		Assert.DoesNotContain("page call", red);
		Assert.Equal(50, PlayerPrefs.GetInt("highscoreQuick"));
		Assert.DoesNotContain("RecordShow", Run("startWin"));

		var tie = EndRound("start2p", 60, 60);
		Assert.Contains("GOTieWins: plays WinsIn", tie);
		Assert.Contains("sound party1", tie);
		Assert.DoesNotContain("page call", tie);

		PlayerPrefs.SetInt("quickOn", 0);
		var blue = EndRound("start1p", 30, 0);
		// Only a non-quick one-player round submits and stores its score.
		Assert.Contains("page call kongregate.stats.submit(HighScore, 30)", blue);
		Assert.Equal(30, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(50, PlayerPrefs.GetInt("highscoreQuick"));
	}

	[Fact]
	public void TheComputerOnlyPlaysInAOnePlayerGame() {
		Launch();
		Run("start2p", "UpArrow", "x50");
		Assert.False(Main.p2ready);
		Run("W", "x1500");
		Assert.Equal(0, Main.scoreP2);
	}

	[Fact]
	public void TheComputerSwingsSoonerInQuickMode() {
		foreach (var quick in new[] { 1, 0 }) {
			PlayerPrefs.SetInt("quickOn", quick);
			Launch();
			Run("start1p", "UpArrow", "x120");
			Spawn(2);
			Run("x12");
			// Twelve frames after the spawn, only quick mode has Hammer2's motor turning with
			// negative velocity.
			Assert.Equal(quick == 1, Get<HingeJoint>("Hammer2").motor.targetVelocity < 0);
		}
	}
}
