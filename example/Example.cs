// The start: does the Unity engine's part for the game's scripts. It builds the splash scene and
// SceneMain with each script on its object, reports where the hammers land, and runs one frame a
// line of standard input: the KeyCode names held in that frame, "xN" to hold them N frames, and
// any other word a message to every object whose scripts have that method (a click, an animation event).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Example {
	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Line(line);
	}

	public static void Start() {
		Engine.BuildScene = Build;
		Engine.Boot("Splash");
	}

	public static void Line(string line) {
		var keys = new List<KeyCode>();
		var words = new List<string>();
		int frames = 1;
		foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			KeyCode key;
			if (Enum.TryParse(word, out key) && char.IsLetter(word[0]))
				keys.Add(key);
			else if (word.Length > 1 && word[0] == 'x' && int.TryParse(word.Substring(1), out frames)) { }
			else
				words.Add(word);
		}
		Engine.Frame(keys, () => words.ForEach(Send));
		for (int i = 1; i < frames; i++)
			Engine.Frame(keys);
	}

	static void Send(string message) {
		var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		var targets = ((MonoBehaviour[])UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
			.Where(s => s.GetType().GetMethod(message, flags) != null).Select(s => s.gameObject).Distinct().ToList();
		if (targets.Count == 0)
			Console.WriteLine("no object takes " + message);
		targets.ForEach(g => g.SendMessage(message));
	}

	static GameObject Make(string name, GameObject parent = null, string tag = null) {
		var g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		if (tag != null)
			g.tag = tag;
		return g;
	}

	static void Build(string scene) {
		if (scene == "Splash") {
			var splash = Make("Splash");
			splash.AddComponent<SplashScreen>();
			splash.AddComponent<ApplicationSettings>();
			return;
		}
		// In an order in which every Start finds what it needs.
		Make("AudioManager").AddComponent<AudioManager>();
		Make("Kong").AddComponent<Kong>();
		var back = Make("Back", Make("Grounds", Make("BackContainer")));
		back.AddComponent<Back>();
		foreach (var thing in new[] { "Thing1", "Thing2", "Thing3", "Thing4", "ThingBigger1", "ThingBigger2" })
			Make(thing, back).AddComponent<Thing>();
		var ground = Make("Ground", back.transform.parent.gameObject, "Ground").AddComponent<BoxCollider>();
		var camera = Make("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<General>();
		var hammers = new[] { "Hammer1", "Hammer2" }.Select(name => Make(name, null, name)).ToArray();
		foreach (var h in hammers) {
			h.AddComponent<Rigidbody>();
			h.AddComponent<HingeJoint>().limits = h.name == "Hammer1" ? new JointLimits { max = 90 } : new JointLimits { min = -90 };
			h.AddComponent<Hammer>();
		}
		var moles = Make("MoleContainer");
		var creatures = new[] { "Mole", "MoleLong", "Bunny" }.Select(name => Make(name, moles, name)).ToArray();
		foreach (var c in creatures) {
			c.AddComponent<BoxCollider>();
			c.AddComponent<Mole>();
			Make("Eyes", Make("FaceNormal", Make("Faces", c))).AddComponent<Blink>();
		}
		Make("ScoreP1", Make("GUIP1")).AddComponent<Score>();
		Make("ScoreP2", Make("GUIP2")).AddComponent<Score>();
		Make("Clock", Make("ButtonGraphic", Make("PauseButton"))).AddComponent<ClockText>();
		var highScores = Make("ButtonGraphic", Make("MMHighscoreContainer"));
		Make("Text", Make("Normal", highScores)).AddComponent<HighScore>();
		Make("Text", Make("Quick", highScores)).AddComponent<HighScore>();
		foreach (var name in new[] { "GUIP1", "GUIP2", "MMHighscoreContainer" })
			GameObject.Find(name).AddComponent<Anchor>();
		Make("MMGC").AddComponent<Anchor>();
		foreach (var n in new[] { 1, 2, 3, 4, 5, 9 })
			Make("CloudContainer" + n).AddComponent<CloudContainer>();
		foreach (var curtain in new[] { "WinCurtainBlue", "WinCurtainRed", "WinCurtainPurple" })
			Make(curtain).AddComponent<AlphaHandle>();
		Make("MainMenu").AddComponent<KarateSound>();
		var connector = Make("ThingConnector");
		connector.AddComponent<Rigidbody>();
		connector.AddComponent<SpringJoint>();
		connector.AddComponent<DisablePhysicsIf>();

		// A hammer at the end of its downward swing touches the creature that is up, else the ground.
		Engine.PhysicsStep = () => {
			foreach (var h in hammers) {
				if (Math.Abs(h.GetComponent<HingeJoint>().angle) < 90)
					continue;
				var up = global::Main.moleAlive ? creatures.FirstOrDefault(c => c.activeSelf) : null;
				Engine.Touch(h.rigidbody, up != null ? up.GetComponent<Collider>() : ground);
			}
		};
	}
}
