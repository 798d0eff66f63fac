/*
 * Drives one player's mallet, which swings on a hinge joint. Each fixed step reads that player's
 * keys, or lets doAi decide for an AI-controlled player two, and hit switches the hinge motor
 * between a strike motor and a return motor. OnTriggerStay scores the swing's first contact with a
 * mole, bunny, long mole or the ground, and hasCollided stops the same swing from scoring twice.
 * After a scoring hit, startFreeze makes the body kinematic until doFreeze's timer runs out.
 * Scores, combos and round flags live in static Main fields that both hammers share, and Start
 * must run first to cache the joint, the Mole scripts and this player's UI objects.
 */
using System;
using UnityEngine;

public class Hammer : MonoBehaviour {
	Transform t;
	Rigidbody r;
	bool isP1;
	HingeJoint hj;
	LayerMask mask1;
	LayerMask mask2;
	LayerMask maskC;
	bool touched;
	Transform head1;
	JointMotor jm1;
	JointMotor jm2;
	JointMotor jm01;
	JointMotor jm02;
	KeyCode myKey;
	KeyCode myKeyAlt;
	bool hasHit;
	bool hasCollided;
	public bool hasMissed;

	static float downTimeMax = 1f;
	static float delayM;
	static float fdM = 0.3f;

	float delay;
	float stillTime;
	float downTime;

	Transform miss;
	Transform perfect;
	Transform great;
	Transform oops;
	Transform combo;
	tk2dTextMesh comboText;
	tk2dTextMesh comboWText;
	Transform amount;
	ParticleSystem perfStars;
	ParticleSystem longStars;
	tk2dTextMesh amountText;
	tk2dTextMesh amountWText;
	tk2dTextMesh score;
	tk2dTextMesh scoreW;
	Transform scoreT;

	bool perfHit;

	General g;
	GameObject mole;
	GameObject bunny;
	GameObject molelong;
	Mole bunnyS;
	Mole moleS;
	Mole molelongS;

	float fd;
	bool isFrozen;

	float aiDown;

	Transform buttTop;

	void Start () {
		t = transform;
		r = t.rigidbody;
		hj = t.GetComponent<HingeJoint> ();
		head1 = t.FindChild ("Mallet").FindChild ("Head1");

		// maskC, the union of layers 14 and 15, is the only mask used, as the layer filter of the
		// touch raycast.
		mask1 = 1 << 14; //mole masks
		mask2 = 1 << 15;
		maskC = mask1 | mask2;

		g = GameObject.Find ("Main Camera").GetComponent<General> ();
		mole = g.mole;
		bunny = g.bunny;
		molelong = g.molelong;
		moleS = mole.GetComponent<Mole>();
		bunnyS = bunny.GetComponent<Mole>();
		molelongS = molelong.GetComponent<Mole>();

		// Any tag other than "Hammer1" makes this the player-two mallet, with W/S keys and the P2
		// objects.
		if (t.tag == "Hammer1") {
			isP1 = true;
		}

		if (isP1) {
			myKey = KeyCode.UpArrow;
			myKeyAlt = KeyCode.DownArrow;
			scoreT = GameObject.Find ("ScoreP1").transform;
			miss = GameObject.Find ("MissP1").transform;
			perfect = GameObject.Find ("PerfectP1").transform;
			great = GameObject.Find ("LongP1").transform;
			oops = GameObject.Find ("OopsP1").transform;
			combo = GameObject.Find ("ComboP1").transform;
			amount = GameObject.Find ("AmountP1").transform;
			buttTop = GameObject.Find ("ButtonP1").transform.FindChild("Top");
		} else {
			myKey = KeyCode.W;
			myKeyAlt = KeyCode.S;
			scoreT = GameObject.Find ("ScoreP2").transform;
			miss = GameObject.Find ("MissP2").transform;
			perfect = GameObject.Find ("PerfectP2").transform;
			great = GameObject.Find ("LongP2").transform;
			oops = GameObject.Find ("OopsP2").transform;
			combo = GameObject.Find ("ComboP2").transform;
			amount = GameObject.Find ("AmountP2").transform;
			buttTop = GameObject.Find ("ButtonP2").transform.FindChild("Top");
		}

		perfStars = GameObject.Find ("PerfParticles").transform.FindChild("Particle System").GetComponent<ParticleSystem>();
		longStars = GameObject.Find ("LongParticles").transform.FindChild("Particle System").GetComponent<ParticleSystem>();
		score = scoreT.GetComponent<tk2dTextMesh> ();
		scoreW = scoreT.FindChild ("W").GetComponent<tk2dTextMesh> ();
		
		comboText = combo.GetComponent<tk2dTextMesh> ();
		comboWText = combo.FindChild ("W").GetComponent<tk2dTextMesh> ();
		amountText = amount.GetComponent<tk2dTextMesh> ();
		amountWText = amount.FindChild ("W").GetComponent<tk2dTextMesh> ();

		miss.animation.Play ("InstaHide");
		combo.animation.Play ("InstaHide");
		perfect.animation.Play ("InstaHide");
		great.animation.Play ("InstaHide");
		oops.animation.Play ("InstaHide");

		// jm1 starts as a copy of the joint's current motor, while jm2, jm01 and jm02 start as
		// default structs. The strike motors spin at 1500 in opposite directions for the two
		// players, and each return motor spins at 800 against its player's strike.
		jm1 = hj.motor;
		float vel = 1500f;
		float force = 1500f;
		jm1.targetVelocity = vel;
		jm1.force = force;
		jm1.freeSpin = false;

		jm2.targetVelocity = -vel;
		jm2.force = force;
		jm2.freeSpin = false;

		vel = 800f;
		force = 800f;
		jm01.targetVelocity = -vel;
		jm01.force = force;
		jm01.freeSpin = false;

		jm02.targetVelocity = vel;
		jm02.force = force;
		jm02.freeSpin = false;

		// Each mallet starts on its return motor with its pressed flag cleared.
		if (isP1) {
			hj.motor = jm01;
			Main.isPressedP1 = false;
		} else {
			hj.motor = jm02;
			Main.isPressedP2 = false;
		}
	}

	void OnTriggerStay (Collider col) {
		if (UnityEngine.Random.value < 0.5f) { //so both hammer don't trigger the collider at the same time.
			if (Main.moleAlive && col.transform.tag == "Bunny" && !hasCollided) {
				// Any non-zero result counts as hitting the bunny. It costs 10 points and resets
				// this player's combo.
				int hitResult = bunnyS.getHit(isP1, false);
				if (hitResult != 0) {
					head1.animation.Play();
					startFreeze(true);
					addToScore(-10);
					if (isP1) {
						Main.comboP1 = 0;
						oops.animation.Play ("PerfectP1");
						if (Main.aiOn) {
							Main.bunniesHit++;
							if (Main.bunniesHit >= 10) //achievement
								PlayerPrefs.SetInt("achievement3", 1);
						}
					} else {
						Main.comboP2 = 0;
						oops.animation.Play ("PerfectP2");
					}
				}
			}

			if (Main.moleAlive && col.transform.tag == "Mole" && !hasCollided) {
				int points = 0;
				int hitResult;
				// A hit is perfect when the mole has been up under 0.37 s and more than 0.5 s have
				// passed since this hammer last missed, because stillTime is reset only by a
				// ground miss. A perfect hit is worth 10 base points and a normal hit 1.
				if (Main.moleAliveTime < 0.37f && stillTime > 0.50f) {
					perfHit = true;
					points = 10;
					hitResult = moleS.getHit(isP1, true);
					if (hitResult != 0) {
						if (isP1)
							perfect.animation.Play ("PerfectP1");
						else
							perfect.animation.Play ("PerfectP2");
					}
				} else {
					hitResult = moleS.getHit(isP1, false);
					points = 1;
				}

				if (hitResult != 0) {
					startFreeze(true);
					int combo;
					// A scoring hit raises this player's combo and resets the opponent's.
					if (isP1) {
						Main.comboP1++;
						Main.comboP2= 0;
						combo = Main.comboP1;
						if (Main.aiOn && Main.comboP1 >= 5) //achievement
							PlayerPrefs.SetInt("achievement4",1);
					} else {
						Main.comboP2++;
						Main.comboP1 = 0;
						combo = Main.comboP2;
					}
					if (combo >= 2) {
						comboText.text = "COMBO X " + combo;
						comboText.Commit();
						comboWText.text = "COMBO X " + combo;
						comboWText.Commit();
						if (isP1)
							this.combo.animation.Play("ComboP1");
						else
							this.combo.animation.Play("ComboP2");
					}
					// Points scale with the combo. A fourth normal hit in a row scores 1 * 4 = 4,
					// and a perfect hit at combo 3 scores 10 * 3 = 30.
					points *= combo;
					addToScore(points);
				}
			}

			// A result of 2 finishes the long mole for 20 points and a full freeze. A result of 1
			// is a partial hit worth 1 point: startFreeze(false) leaves fd unchanged, so if fd has
			// already run out, doFreeze releases the mallet on the next step, and delay is
			// cleared.
			if (Main.moleAlive && col.transform.tag == "MoleLong") {
				if (!hasCollided) {
					int hitResult = molelongS.getHit(isP1, false);
					if (hitResult == 2) {
						addToScore(20);
						startFreeze(true);
						longStars.Emit(6);
						if (isP1) {
							great.animation.Play ("PerfectP1");
							if (Main.aiOn) {
								Main.longMolesFinished++;
								if (Main.longMolesFinished >= 3) { //achievement
									PlayerPrefs.SetInt("achievement2",1);
								}
							}
						} else {
							great.animation.Play ("PerfectP2");
						}
					} else if (hitResult == 1) {
						addToScore(1);
						startFreeze(false);
						delay = 0;
					}
				}
			} else if (!hasCollided && col.transform.tag == "Ground") { //I missed!
				if (Main.gameOn && Main.p1ready && Main.p2ready && g.clock < g.clockMax-1) {
					miss.animation.Stop();
					if (isP1) 
						miss.animation.Play ("ComboP1");
					else 
						miss.animation.Play ("ComboP2");
				}
				if (isP1)
					Main.comboP1 = 0;
				else
					Main.comboP2 = 0;
				hasMissed = true;
				stillTime = 0f;
			}

			// Contact with any of these tags ends scoring for this swing. Later triggers are
			// ignored until hit clears hasCollided after the key is released and delay has
			// elapsed.
			if (!hasCollided) {
				if (col.transform.tag == "Ground" || col.transform.tag == "Hammer1" || col.transform.tag == "Hammer2" || 
				    col.transform.tag == "Mole" || col.transform.tag == "Bunny" || col.transform.tag == "MoleLong"){
					hasCollided = true;
				}
			}
		}
	} //collider end

	/// <summary>
	/// A kinematic body is no longer pushed by contacts. fd is set to fdM (0.3 s) only when killed
	/// is true.
	/// </summary>
	public void startFreeze (bool killed) { //stops from auto contact with hammer, start timer
		Main.isFrozen = true;
		isFrozen = true;
		r.isKinematic = true;

		if (killed)
			fd = fdM;
	}

	void doDownTime () {
		if (downTime > 0)
			downTime -= 1*Time.fixedDeltaTime;
	}
	/// <summary>
	/// fd counts down every fixed step. Once it reaches zero, a frozen mallet gets physics back and
	/// sound 6 plays with a random pitch and volume.
	/// </summary>
	void doFreeze () { //no collider for a period
		if (fd > 0) {
			fd -= 1*Time.fixedDeltaTime;
		} else {
			if (isFrozen) {
				r.isKinematic = false;
				AudioManager.PlaySoundWithPitchWithVolume(6, UnityEngine.Random.Range(0.85f,1.1f), UnityEngine.Random.Range(0.1f, 0.15f));
			}
			isFrozen = false;
		}
	}

	/// <summary>
	/// Positive amounts show with a "$" prefix, and 10 or more plays the larger bounce. Zero or
	/// negative amounts show without the prefix and play ScoreBounce2. Stars are emitted only if
	/// the last hit was perfect.
	/// </summary>
	void addToScore(int adder) {
		int final;
		if (isP1) { 
			Main.scoreP1 += adder;
			final = Main.scoreP1;
		} else {
			Main.scoreP2 += adder;
			final = Main.scoreP2;
		}
		scoreT.animation.Stop ();
		if (adder > 0) {
			amountText.text = "$" + adder;
			amountWText.text = "$" + adder;
			if (adder >= 10)
				scoreT.animation.Play ("ScoreBounceMega");
			else
				scoreT.animation.Play ("ScoreBounce");
		} else {
			amountText.text = "" + adder;
			amountWText.text = "" + adder;
			scoreT.animation.Play ("ScoreBounce2");
		}
		amountText.Commit ();
		amountWText.Commit ();
		amount.animation.Stop ();
		if (isP1)
			amount.animation.Play ("AmountP1");
		else
			amount.animation.Play ("AmountP2");

		if (perfHit) {
			perfStars.Emit(6);
		}
	}

	/// <summary>
	/// hit is called once per fixed step with the current pressed state. It clears perfHit first,
	/// so only a perfect hit in the same step's trigger handling can emit stars.
	/// </summary>
	void hit (bool pressed) {
		perfHit = false;

		if (pressed) {
			buttTop.localPosition = Vector3.zero;
			if (isP1)
				Main.p1ready = true;
			else
				Main.p2ready = true;
		} else {
			buttTop.localPosition = new Vector3(0f, 0.5f, 0f);
		}

		if (!isFrozen) {
			if (pressed) {
				// Pressing while the mallet is near its rest angle (below 9° for P1, above 350°
				// for a human P2) sets delay to delayM.
				if ((isP1 && t.localRotation.eulerAngles.z < 9f) || (!isP1 && !Main.aiOn && t.localRotation.eulerAngles.z > 350f)) { //not at top
					delay = delayM;
				}
				// The swing sound plays only on the first step of a press, not on every step it is
				// held.
				if (!hasHit) {
					AudioManager.PlaySoundWithPitchWithVolume(UnityEngine.Random.Range(2,5), UnityEngine.Random.Range(0.7f,0.9f), UnityEngine.Random.Range(0.7f, 0.9f)); //not glitch spamming audio
				}
				hasHit = true;
			}
			
			// The strike motor is engaged only until the swing has collided.
			if(!hasCollided) {
				if (isP1) {
					if (hasHit) {
						Main.isPressedP1 = true;
						hj.motor = jm1;
					}
				} else {
					if (hasHit) {
						Main.isPressedP2 = true;
						hj.motor = jm2;
					}
				}
			}
			
			// Releasing the key after delay has elapsed clears the per-swing flags, so the next
			// press can score again.
			if (!pressed && delay <= 0) { 
				hasHit = false;
				hasCollided = false;
				hasMissed = false;
			}
			// Once the swing has collided, or the key is up, and delay has elapsed, the return
			// motor takes over. Holding the key after a hit therefore still pulls the mallet back.
			if (hasCollided || !pressed) {
				if (delay <= 0) { //finished hit and not pressed
					if (isP1) {
						hj.motor = jm01;
						Main.isPressedP1 = false;
					} else {
						hj.motor = jm02;
						Main.isPressedP2 = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Raycasts each touch against layers 14 and 15 and sets touched when a touch that is not
	/// ending lands on this player's button tag, then passes touched to hit.
	/// </summary>
	void touchStuff () { //easy peasy :3
		if (isP1 || (!isP1 && !Main.aiOn)) {
			int count = Input.touchCount;
			for (int i = 0; i < count; i++) {
				Touch touch = Input.GetTouch (i);  
				Ray ray = Camera.mainCamera.ScreenPointToRay (touch.position);
				RaycastHit hit = new RaycastHit ();

				if (Physics.Raycast (ray, out hit, Mathf.Infinity, maskC)) {
					if ((hit.collider.transform.tag == "Button1" && isP1) || (hit.collider.transform.tag == "Button2" && !isP1)){
						if(touch.phase != TouchPhase.Ended)
							touched = true;
					}
				}
			}
			hit(touched);
		}
	}

	/// <summary>
	/// Acts only when player two is AI-controlled. It presses once the mole has been up longer than
	/// downT and stops once aiDown reaches chance2 (0.18 s). Type 2 moles are always struck, while
	/// types 0 and 1 are struck only with a small random chance per step. With quickOn, the AI
	/// waits less and struck type 0 less often.
	/// </summary>
	void doAi () {
		float chance0 = 0.003f;
		float chance1 = 0.05f;
		float chance2 = 0.18f;
		float downT = 0.3f;
		if (PlayerPrefs.GetInt("quickOn") == 1) {
			downT = 0.23f;
			chance1 = 0.02f;
		}

		if (!isP1 && Main.aiOn) {
			Main.p2ready = true;
			if (Main.moleAlive || (Main.moleDeadTime < 0.2f)){
				if (Main.moleAliveTime > downT && aiDown < chance2) {
					if ((Main.moleType == 1 && UnityEngine.Random.value < chance0) ||
					    (Main.moleType == 0 && UnityEngine.Random.value < chance1) ||
					    Main.moleType == 2) {
						hit(true);
						// Each pressed step adds one fixed step to aiDown, so at a 0.02 s step a
						// press lasts about nine steps.
						aiDown += Time.fixedDeltaTime;
					}
				} else {
					hit(false);
					aiDown = 0f;
				}
			} else {
				hit(false);
				aiDown = 0f;
			}
		}
	}

	/// <summary>
	/// The order is: input into hit, the delay countdown, the AI, the stillTime clock, then the
	/// freeze and down timers.
	/// </summary>
	void FixedUpdate () {
		if (isP1 || (!isP1 && !Main.aiOn)) {
			if (Input.GetKey (myKey) || Input.GetKey (myKeyAlt)) {
				hit (true);
			} else {
				hit (false);
			}
		}
		// delay counts down only while a swing is in progress.
		if (hasHit && delay >= 0)
			delay -= 1*Time.fixedDeltaTime;
		doAi ();
		stillTime += 1*Time.fixedDeltaTime;
		doFreeze ();
		doDownTime ();
	}
}
