// Stand-in for the Unity engine (not Unity's code): the engine's components that src/ uses. Clips
// and sounds are blank placeholders: an animation never stays playing, a sound only while it loops.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Animation : Component {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>
		/// Always false in this stub, even right after Play; in Unity it is true while a clip runs.
		/// </summary>
		public bool isPlaying { get { return false; } }
		public AnimationState this[string clip] {
			get {
				AnimationState s;
				if (!states.TryGetValue(clip, out s))
					states[clip] = s = new AnimationState();
				return s;
			}
		}
		public void Play() { Engine.Log(this, "plays its clip"); }
		public void Play(string clip) { Engine.Log(this, "plays " + clip); }
		/// <summary>
		/// Does nothing here; Unity stops every clip that is playing.
		/// </summary>
		public void Stop() { }
	}

	public class AnimationState {
		public float speed = 1;
		public float time;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		bool playing;
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool playOnAwake = true;
		/// <summary>
		/// Only a looping sound counts as playing here; Unity reports any sound as playing until it
		/// ends.
		/// </summary>
		public bool isPlaying { get { return playing && loop; } }

		public void Play() { PlayDelayed(0); }
		public void PlayDelayed(float delay) {
			Engine.Log(this, "sound " + clip.name + (delay > 0 ? " after " + delay + " s" : "") + (loop ? " (loops)" : ""));
			playing = true;
		}
		public void Stop() {
			if (isPlaying)
				Engine.Log(this, "stops " + clip.name);
			playing = false;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Renderer : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on != value)
					Engine.Log(this, value ? "renderer on" : "renderer off");
				on = value;
			}
		}
	}

	public class ParticleSystem : Component {
		public void Emit(int count) { }
	}

	public class Camera : Component {
		public static Camera mainCamera {
			get {
				var all = (Camera[])Object.FindObjectsOfType(typeof(Camera));
				return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
			}
		}
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 size;
	}

	public class SpringJoint : Component {
	}

	public class FixedJoint : Component {
	}

	public struct JointMotor {
		public float targetVelocity;
		public float force;
		public bool freeSpin;
	}

	public struct JointLimits {
		public float min;
		public float max;
	}

	// Turns its body around z by the motor's velocity each physics step, within its limits.
	public class HingeJoint : Component {
		public JointMotor motor;
		public JointLimits limits;
		public float angle { get; private set; }

		internal void Step() {
			if (rigidbody.isKinematic)
				return;
			angle = Mathf.Clamp(angle + motor.targetVelocity * Time.fixedDeltaTime, limits.min, limits.max);
			transform.localRotation = Quaternion.Euler(0, 0, angle);
		}
	}
}
