/// <summary>
/// Holds static game state that hammers and other scripts share: scores, combos, pressed flags,
/// mole timing and type, ready flags, mode flags and achievement counters.
/// </summary>
public class Main {
	public static int scoreP1;
	public static int scoreP2;
	public static bool isPressedP1;
	public static bool isPressedP2;
	public static float moleAliveTime; //hammer can detect >0
	public static float moleDeadTime; //for ai, hammer cant detect
	public static bool moleAlive;
	public static int comboP1;
	public static int comboP2;
	public static bool isFrozen; //no hammer colliding
	public static bool gameOn;
	public static bool firstTime = true;
	public static bool menuOn;
	public static bool settingsOn;
	public static bool aiOn;
	public static bool p1ready; //for start clock, gamestagestate
	public static bool p2ready;
	public static bool startClockPlayed;
	public static bool checkPlayedP1;
	public static bool checkPlayedP2;
	public static int normalMolesSpawned; //for achievements
	public static bool isLowend;
	public static bool quickScoreShown;
	public static int longMolesFinished;
	public static int bunniesHit;
	public static int moleType; //0 = generic, 1 = multiple, 2 = long

	public static void resetCombos () {
		Main.comboP1 = 0;
		Main.comboP2 = 0;
	}

	/// <summary>
	/// Clears per-round values only. moleAlive, moleDeadTime, isFrozen, gameOn, menuOn, aiOn and
	/// similar mode flags keep their values, and resetCombos clears only the two combos.
	/// </summary>
	public static void reset () {
		Main.scoreP1 = 0;
		Main.scoreP2= 0;
		Main.isPressedP1 = false;
		Main.isPressedP2 = false;
		Main.moleAliveTime = 0f;
		Main.comboP1 = 0;
		Main.comboP2 = 0;
		Main.moleType = 0;
		Main.p1ready=false;
		Main.p2ready= false;
		Main.startClockPlayed = false;
		Main.checkPlayedP1= false;
		Main.checkPlayedP2= false;
		Main.normalMolesSpawned= 0;
		Main.longMolesFinished= 0;
		Main.bunniesHit= 0;
	}
}
