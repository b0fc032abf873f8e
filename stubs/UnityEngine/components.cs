// Stand-in for the Unity engine: the components that the game's scripts use. Nothing is drawn or heard;
// each keeps what it was given.
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
	}

	public class Material : Object {
		public Color color = new Color (1f, 1f, 1f);

		public void SetTextureOffset (string property, Vector2 offset) {
		}
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class LineRenderer : Renderer {
		public readonly Vector3[] positions = new Vector3[100];

		public void SetPosition (int index, Vector3 position) {
			positions[index] = position;
		}
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = new Color (1f, 1f, 1f);
	}

	public class AudioClip : Object {
	}

	// a device stand-in: it keeps what is playing
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		public readonly List<AudioClip> one_shots = new List<AudioClip> ();

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip shot, float volume) {
			one_shots.Add (shot);
		}
	}
}
