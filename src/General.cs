/*
 * Runs the menu and match flow for the scene. Start looks up scene objects by name and then calls
 * openMenu. startNewGame, reached through start1p, start2p or the 1 and 2 keys, sets the round
 * length from PlayerPrefs, resets the static Main state and schedules the first mole. While
 * Main.gameOn is true, FixedUpdate runs doFreeze, doNewMole, updateClock and doWins in that order
 * on each physics step; otherwise it refreshes the settings toggle sprites. Match state lives in
 * static Main fields and PlayerPrefs keys rather than in this instance.
 */
using UnityEngine;

public class General : MonoBehaviour {
	/// <summary>
	/// Round length in seconds, assigned by startNewGame: 20 when "quickOn" is 1, otherwise 90.
	/// </summary>
	public int clockMax;
	/// <summary>
	/// Whole seconds left in the round, computed by updateClock; pause and doWins only act on its
	/// sign.
	/// </summary>
	public int clock;	
	/// <summary>
	/// Countdowns in seconds, decremented by Time.fixedDeltaTime: fd for the current freeze, nmd
	/// until the next mole appears.
	/// </summary>
	float fd, nmd;
	/// <summary>
	/// fdM is the length of every freeze; nmdM is the base delay added to each normal-mode mole
	/// delay after the first.
	/// </summary>
	static float fdM = .2f, nmdM = .3f;
	/// <summary>
	/// curtainFadedIn latches the end-of-round sequence so it runs once; newMoleActivated makes
	/// each startNewMole produce exactly one randomizeType call.
	/// </summary>
	bool curtainFadedIn, newMoleActivated;
	float roundStartTime;
	/// <summary>
	/// allR is a snapshot taken in Start, so Rigidbodies that appear later are never frozen or
	/// released.
	/// </summary>
	Rigidbody[] allR, allH1;
	public GameObject mole, molelong, bunny;
	Transform moleC;
	Transform pauseCurtain;
	Transform winCurtainB, winCurtainR, winCurtainP;
	Transform mainMenu;
	Transform resumeButton, quitButton, menuButton, pauseButton;
	Transform blueWins, redWins, tieWins, timeIsUp;
	GameObject quickMatch;
	Transform buttonSFX;
	Transform buttonMusic;
	Transform buttonQuick;
	/// <summary>
	/// Button positions as laid out in the scene, captured before Start shifts them 50 units up;
	/// pause and openMenu place the buttons relative to these.
	/// </summary>
	Vector3 resumeButtonOP, quitButtonOP;
	Transform buttonP1;
	BoxCollider buttonP1bc;
	Transform buttonP2;
	Transform arrowP1, checkP1, arrowP2, checkP2, scoreP1, scoreP2;
	Transform oc, ct;
	Transform grounds;
	/// <summary>
	/// True only until the first openMenu call, so the camera and ground animations are skipped
	/// when the menu first appears.
	/// </summary>
	bool justLaunched;
	Transform ready, guide, go;
	Transform hsc;
	GameObject hscNormal, hscQuick;
	Back backS;
	Kong kong;
	/// <summary>
	/// Every GameObject.Find here returns null if no object has that name, and the chained
	/// .transform or GetComponent then throws, so the scene must contain all of these names.
	/// </summary>
	void Start () {
		justLaunched = true;
		
		kong = GameObject.Find("Kong").GetComponent<Kong>();
		
		allR = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
		
		mole = GameObject.Find("Mole");
		molelong = GameObject.Find("MoleLong");
		bunny = GameObject.Find("Bunny");
		
		moleC = GameObject.Find("MoleContainer").transform;
		pauseCurtain = GameObject.Find("PauseCurtain").transform;
		winCurtainB = GameObject.Find("WinCurtainBlue").transform;
		winCurtainR = GameObject.Find("WinCurtainRed").transform;
		winCurtainP = GameObject.Find("WinCurtainPurple").transform;
		
		mainMenu = GameObject.Find("MainMenu").transform;
		resumeButton = GameObject.Find("ResumeButton").transform;
		quitButton =GameObject.Find("QuitButton").transform;
		// These must be read before the +50 offsets below, or the stored positions would already
		// include the offset.
		resumeButtonOP = resumeButton.localPosition;
		quitButtonOP = quitButton.localPosition;
		
		menuButton = GameObject.Find("GOMenuButton").transform;
		pauseButton = GameObject.Find("PauseButton").transform;
		
		blueWins = GameObject.Find("GOBlueWins").transform;
		redWins = GameObject.Find("GORedWins").transform;
		tieWins = GameObject.Find("GOTieWins").transform;
		timeIsUp = GameObject.Find("GOTimeIsUp").transform;
		
		menuButton.animation.Play("InstaHideMove");
		blueWins.animation.Play("InstaHideMove");
		redWins.animation.Play("InstaHideMove");
		tieWins.animation.Play("InstaHideMove");
		mainMenu.animation.Play("InstaHideMove");
		timeIsUp.animation.Play("InstaHideMove");
		
		quickMatch = GameObject.Find("QuickMatch");
		
		buttonSFX = GameObject.Find("SMSFX").transform;
		buttonMusic = GameObject.Find("SMMusic").transform;
		buttonQuick = GameObject.Find("SMQuick").transform;
		
		resumeButton.localPosition += new Vector3(0,50,0);
		quitButton.localPosition += new Vector3(0,50,0);
		
		oc = GameObject.Find("ObjectContainer").transform;
		ct = Camera.mainCamera.transform;
		grounds = GameObject.Find("Grounds").transform;		
		
		buttonP1 = GameObject.Find("ButtonP1").transform;
		buttonP1bc = buttonP1.GetComponent<BoxCollider>();
		buttonP2 = GameObject.Find("ButtonP2").transform;
		
		arrowP1 = buttonP1.FindChild("Arrow");
		checkP1 = buttonP1.FindChild("Check");
		arrowP2 = buttonP2.FindChild("Arrow");
		checkP2 = buttonP2.FindChild("Check");
		
		scoreP1 = GameObject.Find("ScoreP1").transform;
		scoreP2 = GameObject.Find("ScoreP2").transform;
		
		ready = GameObject.Find("Ready").transform;
		guide = GameObject.Find("Guide").transform;
		go = GameObject.Find("Go").transform;
		
		hsc = GameObject.Find("MMHighscoreContainer").transform;
		hscNormal = hsc.FindChild("ButtonGraphic").FindChild("Normal").gameObject;
		hscQuick = hsc.FindChild("ButtonGraphic").FindChild("Quick").gameObject;
		
		backS = GameObject.Find("Back").GetComponent<Back>();
		
		// The menu is opened last because it uses the references gathered above.
		openMenu();
		
	}
	
	public void openMenu(){
		// The shown highscore follows the saved mode each time the menu opens, which discards any
		// switch made earlier with changeScore.
		if(PlayerPrefs.GetInt("quickOn")==1){
			Main.quickScoreShown = true;
		}else{
			Main.quickScoreShown = false;
		}
		if(Main.quickScoreShown){
			hscNormal.SetActive(false);
			hscQuick.SetActive(true);
		}else{
			hscNormal.SetActive(true);
			hscQuick.SetActive(false);
		}
		
		mainMenu.gameObject.SetActive(true);
		
		if(PlayerPrefs.GetInt("musicOff")!=1){
			AudioManager.PlayMusic(0);
		}
		AudioManager.StopSound(15);
		
		Main.menuOn=true;
		Main.gameOn=false;
		Main.settingsOn=true;
		
		// On the first call the scene is already in the menu layout; later calls come from a
		// finished or quit match and move the camera and ground back.
		if(justLaunched){
			justLaunched = false;
		}else{
			ct.animation.Play("CameraUp");
			grounds.animation.Play ("GroundDown");	
			menuSound();
		}
		
		AudioManager.PlaySoundRandomPitch(Random.Range (2,5), 0.1f);
		mainMenu.animation.Play("MainMenuIn");
		
		
		blueWins.animation.Play("InstaHideMove");
		redWins.animation.Play("InstaHideMove");
		tieWins.animation.Play("InstaHideMove");
		
		buttonP1.animation.Play("InstaHideMove");
		buttonP2.animation.Play("InstaHideMove");
		scoreP1.animation.Play("InstaHideMove");
		scoreP2.animation.Play("InstaHideMove");
		
		arrowP1.animation.Play("InstaHideMove");
		arrowP2.animation.Play("InstaHideMove");
		checkP1.animation.Play("InstaHideMove");
		checkP2.animation.Play("InstaHideMove");
		
		ready.animation.Play("InstaHideMove");
		guide.animation.Play("InstaHideMove");
		go.animation.Play("InstaHideMove");
		
		// quit can be reached from the pause screen, where pause has set timeScale and volume to
		// 0, so both are restored here.
		Time.timeScale = 1;
		hidePauseCurtain();
		AudioListener.volume = 1;	
		
		// Places the pause buttons 50 units above their stored positions, the same offset pause
		// uses to hide them.
		resumeButton.localPosition = resumeButtonOP + new Vector3(0,50,0);
		quitButton.localPosition = quitButtonOP + new Vector3(0,50,0);	
		menuButton.animation.Play ("InstaHideMove");
		pauseButton.animation.Play ("InstaHideMove");
		
		winCurtainB.localPosition += new Vector3(0,50,0);
		winCurtainR.localPosition += new Vector3(0,50,0);
		winCurtainP.localPosition += new Vector3(0,50,0);
		
		oc.animation.Play("InstaHideMove");
	}
	
	public void startClock(){
		pauseButton.animation.Play ("PauseButtonIn");
	}
	
	void updateClock(){
		if(Main.p1ready && Main.p2ready){
			// Example with clockMax 90, start time 10 and Time.time 25.7: 90 - 15.7 = 74.3,
			// truncated to 74. Because the cast truncates toward zero, clock already reads 0 at
			// 89.5 seconds elapsed, and values from -0.99 to 0.99 all give 0.
			clock = (int)(clockMax-(Time.time - roundStartTime));
			// Main.startClockPlayed keeps the start sound and the ready, guide and go animations
			// to a single play per round.
			if(!Main.startClockPlayed){
				AudioManager.PlaySoundWithVolume(16, 0.2f);
				Main.startClockPlayed = true;
				ready.animation.Play("ReadyOut");
				guide.animation.Play("InstaHideMove");
				go.animation.Play("Go");
				arrowP1.animation.Play("InstaHideMove");
				arrowP2.animation.Play("InstaHideMove");
				checkP1.animation.Play("ArrowOut");
				// In AI mode there is no second player's button, so its check mark is not
				// animated.
				if(!Main.aiOn){
					checkP2.animation.Play("ArrowOut");
				}
			}
		}else{
			if(Main.p1ready && !Main.checkPlayedP1){
				Main.checkPlayedP1 = true;
				arrowP1.animation.Play("InstaHideMove");
				checkP1.animation.Play("ArrowReady");
			}
			if(!Main.aiOn && Main.p2ready && !Main.checkPlayedP2){
				Main.checkPlayedP2 = true;
				arrowP2.animation.Play("InstaHideMove");
				checkP2.animation.Play("ArrowReady");
			}
			// Until both players are ready, clock stays at clockMax and the start time keeps
			// moving forward, so the countdown starts when the second player becomes ready.
			clock = clockMax;
			roundStartTime= Time.time;
		}
		
	}
	
	public void randomizeType(){
		// All three are hidden first so that only the chosen kind is active afterwards.
		bunny.SetActive(false);
		mole.SetActive(false);
		molelong.SetActive(false);
		
		float rv;
		// The first three moles after Main.reset are always type 0. After that, rv from
		// Random.value gives type 0 below 0.7, type 2 from 0.7 to under 0.8, and type 1 from 0.8
		// up, so about 70, 10 and 20 percent.
		if(Main.normalMolesSpawned<3){
			Main.normalMolesSpawned ++;
			rv = 0;
		}else{
			rv = Random.value;
		}
		if(rv < 0.7f){
			Main.moleType = 0;
		}else if(rv < 0.8){
			Main.moleType=2;
		}else{
			Main.moleType=1;
		}

		if(Main.moleType==0){
			mole.SetActive(true);
		}else if(Main.moleType==1){
			bunny.SetActive(true);
		}else if(Main.moleType==2){
			molelong.SetActive(true);
		}
	}
	
	public void startNewGame(){
		backS.resetPositions();
		mainMenu.gameObject.SetActive(false);
		// Quick mode gives a 20 second round and shows the QuickMatch object.
		if(PlayerPrefs.GetInt("quickOn")==1){
			clockMax = 20;
			quickMatch.SetActive(true);
		}else{
			clockMax = 90;
			quickMatch.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("musicOff")!=1){
			AudioManager.PlayMusicDelayed(15, 0.1f);
		}
		menuSound();
		
		AudioManager.StopSound(0);
		
		ct.animation.Play("CameraDown");
		grounds.animation.Play ("GroundUp");
		
		arrowP1.animation.Play("ArrowBounce");
		// Only player 1's button is shown against the AI, so its collider is widened from 16 to 60
		// units.
		if(!Main.aiOn){
			arrowP2.animation.Play("ArrowBounce");
			buttonP1bc.size = new Vector3(16, 25, 2);
		}else{
			buttonP1bc.size = new Vector3(60, 25, 2);
		}
		ready.animation.Play("ReadyIn");
		// Main.firstTime selects the immediate guide animation once; later games use the delayed
		// one.
		if(!Main.firstTime){
			guide.animation.Play("GuideInDelayed");
		}else{
			guide.animation.Play("GuideIn");
			Main.firstTime = false;
		}
		
		
		AudioManager.PlaySoundRandomPitch(2, 0.1f);
		
		oc.animation.Play("ObjectsIn");
		buttonP1.animation.Play("ButtonIn");
		if(!Main.aiOn){
			buttonP2.animation.Play("ButtonIn");
		}
		scoreP1.animation.Play("ScoreP1In");
		scoreP2.animation.Play("ScoreP2In");
		
		mainMenu.animation.Play("InstaHideMove");
		
		// Main.reset runs before the flags below are set and before startNewMole(true), so the new
		// round starts from cleared shared state.
		Main.reset();
		Main.menuOn = false;
		Main.gameOn = true;
		startNewMole(true);
		startClock();
	}
	
	public void startNewMole(bool first){
		// Example delays: the first mole waits 1 to 2.3 s; in quick mode 0 to 1.5 s; otherwise 0.3
		// s plus 0 to 2 s. Both later cases add 0.5 s while moleC's local y is above -10, so a
		// normal-mode delay can reach 2.8 s.
		if(!first){
			if(PlayerPrefs.GetInt("quickOn")==1){
				nmd = Random.Range (0f, 1.5f);
				if(moleC.localPosition.y > -10){
					nmd += .5f;
				}
			}else{
				nmd = nmdM + Random.Range (0f, 2f);
				if(moleC.localPosition.y > -10){
					nmd += .5f;
				}
			}
		}else{
			nmd = Random.Range (1f, 2.3f);
		}
		// doNewMole counts nmd down and calls randomizeType once this flag is set.
		newMoleActivated = true;
	}
	
	public void startFreeze(){
		// Every Rigidbody in the snapshot becomes kinematic, and fd is set to 0.2 s; doFreeze
		// releases them once fd runs out.
		Main.isFrozen = true;
		foreach(Rigidbody r in allR){
			r.isKinematic = true;
		}
		fd = fdM;
	}
	
	void doFreeze(){
		// The countdown runs only while Main.gameOn is true and only in FixedUpdate, so a zero
		// timeScale holds it.
		if(fd>0){
			fd -= 1*Time.fixedDeltaTime;
		}else{
			if(Main.isFrozen){
				foreach(Rigidbody r in allR){
					// Entries in allR for destroyed objects compare equal to null and are skipped.
					if(r!=null){
						string n = r.transform.name;
						// Bodies named HingeFix, Grounds or Attacher are never made non-kinematic
						// here, so they stay kinematic after a freeze.
						if(n!="HingeFix" && n!="Grounds" && n!="Attacher"){
							r.isKinematic = false;	
						}	
					}
				}
			}
			Main.isFrozen = false;
		}
	}
	
	void doNewMole(){
		if(Main.p1ready && Main.p2ready){
			// nmd only counts down while both players are ready, so the wait for the first mole
			// starts with the clock.
			if(nmd>0){
				nmd -= 1*Time.fixedDeltaTime;
			}else{
				// Once nmd reaches zero, randomizeType runs once; the flag stays false until the
				// next startNewMole.
				if(newMoleActivated){
					randomizeType();
					newMoleActivated = false;
				}
			}
		}
	}
	
	/// <summary>
	/// The pause button and the resume button share one toggle.
	/// </summary>
	public void resume(){
		pause();
	}
	public void quit(){
		openMenu();
	}
	
	public void start1p(){
		Main.gameOn = false;
		Main.aiOn = true;
		startNewGame();
	}
	public void start2p(){
		Main.gameOn = false;
		Main.aiOn = false;
		startNewGame();
	}
	
	/// <summary>
	/// Each link button plays the menu click and opens a fixed external address.
	/// </summary>
	public void openWWW(){
		menuSound();
		Application.OpenURL("http://www.gamestudio.example");
	}
	public void openAS(){
		menuSound();
		Application.OpenURL("https://itunes.apple.com/us/app/mole-hammers/idAPP_ID?mt=8");
		
	}
	public void openFB(){
		menuSound();
		Application.OpenURL("http://www.facebook.com/MoleHammers");
		
	}
	
	/// <summary>
	/// Stop first so a bounce already playing restarts from its beginning.
	/// </summary>
	public void bounceButtons(){
		buttonP1.animation.Stop();
		buttonP1.animation.Play("ButtonBounce");
		if(!Main.aiOn){
			buttonP2.animation.Stop();
			buttonP2.animation.Play("ButtonBounce");
		}
	}
	
	public void logoSound(){
		AudioManager.PlaySoundRandomPitchWithVolume(11, 0.03f, Random.Range(0.4f, 0.55f));
		
	}
	public void openOptions(){
		menuSound();
		mainMenu.animation.Play("MenuOptions");
		Main.settingsOn = true;
	}
	/// <summary>
	/// Refreshes the highscore display from the saved mode in the same way as openMenu, since the
	/// options screen may have changed "quickOn".
	/// </summary>
	public void openMenuBack(){
		
		if(PlayerPrefs.GetInt("quickOn")==1){
			Main.quickScoreShown = true;
		}else{
			Main.quickScoreShown = false;
		}
		if(Main.quickScoreShown){
			hscNormal.SetActive(false);
			hscQuick.SetActive(true);
		}else{
			hscNormal.SetActive(true);
			hscQuick.SetActive(false);
		}
		
		menuSound();
		mainMenu.animation.Play("MenuOptionsBack");
		Main.settingsOn = false;
	}
	
	
	public void pause(){
		menuSound();
		// Pausing is ignored once the clock has reached 0, so the end-of-round screen cannot be
		// paused.
		if(clock > 0){
			// The current timeScale decides the direction: nonzero pauses and shows the buttons at
			// their stored positions, zero resumes and moves them 50 units up again.
			if(Time.timeScale != 0){
				resumeButton.localPosition = resumeButtonOP;
				quitButton.localPosition = quitButtonOP;
				showPauseCurtain();
				Time.timeScale = 0;
				AudioListener.volume = 0;
			}
			else{
				Time.timeScale = 1;
				hidePauseCurtain();
				AudioListener.volume = 1;		
				resumeButton.localPosition = resumeButtonOP + new Vector3(0,50,0);
				quitButton.localPosition = quitButtonOP + new Vector3(0,50,0);		
			}	
		}
	}
	
	public void showPauseCurtain(){
		pauseCurtain.localPosition = new Vector3(0,0,-6);
	}
	
	public void hidePauseCurtain(){
		pauseCurtain.localPosition = new Vector3(0,50,-6);
	}
	
	void doWins(){
		
		// With the curtainFadedIn latch this block runs once, on the first step where clock is 0
		// or less; the latch clears after updateClock sets clock back to clockMax in the next
		// round.
		if(clock<=0 && !curtainFadedIn){
			if(Main.scoreP1>Main.scoreP2){
				winCurtainB.animation.Play("WinCurtainFadeIn");
				blueWins.animation.Play("WinsIn");
				if(Main.aiOn){
					PlayerPrefs.SetInt("achievement1", 1);
				}
			}else if(Main.scoreP1<Main.scoreP2){
				winCurtainR.animation.Play("WinCurtainFadeIn");
				redWins.animation.Play("WinsIn");
			}else{
				winCurtainP.animation.Play("WinCurtainFadeIn");
				tieWins.animation.Play("WinsIn");
			}
			
			// The cheering sounds play in two-player games and on an AI-mode win; an AI-mode loss
			// or tie plays the single sound instead.
			if(!Main.aiOn || (Main.aiOn && Main.scoreP1>Main.scoreP2)){
				AudioManager.PlaySoundDelayedRandomPitchVolume(19, 2, .15f, Random.Range(0.12f, 0.16f));
				AudioManager.PlaySoundDelayedRandomPitchVolume(20, 2.7f, .15f, Random.Range(0.12f, 0.16f));
				if(Random.value < 0.5f){
					AudioManager.PlaySoundDelayedRandomPitchVolume(21, 1.8f, .15f, Random.Range(0.2f, 0.3f));
				}else{
					AudioManager.PlaySoundDelayedRandomPitchVolume(23, 1.8f, .15f, Random.Range(0.3f, 0.4f));
				}
				AudioManager.PlaySoundDelayedRandomPitchVolume(22, 1.7f, .05f, Random.Range(0.22f, 0.27f));
			}else{
				AudioManager.PlaySoundDelayedRandomPitchVolume(24, 1.7f, .05f, Random.Range(0.2f, 0.24f));
			}
			
			Main.gameOn = false;
			AudioManager.PlaySoundWithVolume(17, 0.2f);
			// Highscores and the 200 and 300 point achievements are only recorded in AI mode,
			// under a separate highscore key for each round length.
			if(Main.aiOn){
				if(PlayerPrefs.GetInt("quickOn")!=1){
					if(PlayerPrefs.GetInt("highscore") < Main.scoreP1){
						PlayerPrefs.SetInt("highscore", Main.scoreP1);
						kong.report("HighScore", Main.scoreP1);
					}	
				}else{
					if(PlayerPrefs.GetInt("highscoreQuick") < Main.scoreP1){
						PlayerPrefs.SetInt("highscoreQuick", Main.scoreP1);
						//Kongregate
						kong.report("HighScoreQuick", Main.scoreP1);
					}	
				}
				
				if(Main.scoreP1 >= 200){
					PlayerPrefs.SetInt("achievement5", 1);
				}
				if(Main.scoreP1 >= 300){
					PlayerPrefs.SetInt("achievement6", 1);
				}
			}
			timeIsUp.animation.Play("TimeIsUp");
			menuButton.animation.Play ("MenuButtonIn");
			curtainFadedIn = true;
		}else if(clock>0){
			curtainFadedIn = false;
		}
	}
	
	public void changeScore(){
		// Swaps the shown highscore graphic without touching "quickOn", so the next openMenu or
		// openMenuBack sets it back to the saved mode.
		if(!Main.quickScoreShown){
			Main.quickScoreShown = true;
		}else{
			Main.quickScoreShown = false;
		}
		
		if(Main.quickScoreShown){
			hscNormal.SetActive(false);
			hscQuick.SetActive(true);
		}else{
			hscNormal.SetActive(true);
			hscQuick.SetActive(false);
		}
		
		menuSound();
	}
	
	public void toggleSFX(){
		// A missing key reads as 0, so sound effects count as on until they are toggled.
		if(PlayerPrefs.GetInt("sfxOff")==1){
			PlayerPrefs.SetInt("sfxOff", 0);
		}else{
			PlayerPrefs.SetInt("sfxOff", 1);
		}
		buttonSFX.FindChild("0").animation.Play("Button");
		buttonSFX.FindChild("1").animation.Play("Button");
		menuSound();
	}
	public void toggleMusic(){
		if(PlayerPrefs.GetInt("musicOff")==1){
			// Music is started or stopped right away, and startNewGame and openMenu also check
			// "musicOff" before they play music.
			AudioManager.PlayMusic(0);
			PlayerPrefs.SetInt("musicOff", 0);
		}else{
			AudioManager.StopSound(0);
			PlayerPrefs.SetInt("musicOff", 1);
		}
		buttonMusic.FindChild("0").animation.Play("Button");
		buttonMusic.FindChild("1").animation.Play("Button");
		menuSound();
	}
	public void toggleQuick(){
		if(PlayerPrefs.GetInt("quickOn")==1){
			PlayerPrefs.SetInt("quickOn", 0);
		}else{
			PlayerPrefs.SetInt("quickOn", 1);
		}
		buttonQuick.FindChild("0").animation.Play("Button");
		buttonQuick.FindChild("1").animation.Play("Button");
		menuSound();
	}
	
	void menuSound(){
		AudioManager.PlaySoundRandomPitchWithVolume(10, 0.2f, Random.Range(0.5f, 0.6f));
	}
	
	void updateChecks(){
		// Runs every physics step while no game is on, keeping the toggle sprites in step with
		// PlayerPrefs. For sound effects and music child "0" is shown when the setting is off; for
		// quick mode child "1" is shown when it is on.
		if(Main.settingsOn){
			if(PlayerPrefs.GetInt("sfxOff")==1){
				buttonSFX.FindChild("0").GetComponent<tk2dSprite>().renderer.enabled = true;
				buttonSFX.FindChild("1").GetComponent<tk2dSprite>().renderer.enabled = false;
			}else{
				buttonSFX.FindChild("0").GetComponent<tk2dSprite>().renderer.enabled = false;
				buttonSFX.FindChild("1").GetComponent<tk2dSprite>().renderer.enabled = true;
			}
			
			if(PlayerPrefs.GetInt("musicOff")==1){
				buttonMusic.FindChild("0").GetComponent<tk2dSprite>().renderer.enabled = true;
				buttonMusic.FindChild("1").GetComponent<tk2dSprite>().renderer.enabled = false;
			}else{
				buttonMusic.FindChild("0").GetComponent<tk2dSprite>().renderer.enabled = false;
				buttonMusic.FindChild("1").GetComponent<tk2dSprite>().renderer.enabled = true;
			}
			
			if(PlayerPrefs.GetInt("quickOn")==1){
				buttonQuick.FindChild("1").GetComponent<tk2dSprite>().renderer.enabled = true;
				buttonQuick.FindChild("0").GetComponent<tk2dSprite>().renderer.enabled = false;
			}else{
				buttonQuick.FindChild("1").GetComponent<tk2dSprite>().renderer.enabled = false;
				buttonQuick.FindChild("0").GetComponent<tk2dSprite>().renderer.enabled = true;
			}	
		}
	}
	
	void FixedUpdate () {
		if(Main.gameOn){		
			doFreeze();
			doNewMole();
			updateClock();
			doWins();
		}else{
			updateChecks();
			// Keys are read with GetKey here; once a game starts, gameOn is true and this branch
			// stops running, so a held key starts only one game.
			if(Input.GetKey(KeyCode.Alpha1)){
				start1p();
			}else if(Input.GetKey(KeyCode.Alpha2)){
				start2p();
			}
		}
		
	}
	
	void Update () {
		// Pause input is read in Update because FixedUpdate does not run while timeScale is 0, and
		// pause must also be able to resume.
		if(Main.gameOn && (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape))){
			pause();
		}
	}
}
