// A plain stand-in for Unity's input, time, randomness, application and the components that the
// scripts use; no physics beyond box overlap, no drawing, no sound output.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		A, D, E, F, Q, S, W, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow
	}

	public static class Input {
		// Host: the keys held down and the world point under the mouse.
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Vector3 mouse = new Vector3(-9999, -9999, 0);
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static bool mouseDown;

		// Host: a key goes down for the next step and is held until released.
		public static void Press(KeyCode key){
			held.Add(key);
			down.Add(key);
		}

		// Host: the button goes down over a point for the next step.
		public static void Click(Vector3 point){
			mouse = point;
			mouseDown = true;
		}

		public static bool GetKey(KeyCode key){ return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key){ return down.Contains(key); }
		public static bool GetMouseButtonDown(int button){ return button == 0 && mouseDown; }
	}

	public static class Time {
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static int Range(int min, int max){
			return min < max ? generator.Next(min, max) : min;
		}
	}

	public static class Application {
		// Host: the levels by name, the one loaded, and whether the game was told to end.
		public static Dictionary<string, System.Action> levels = new Dictionary<string, System.Action>();
		public static string loadedLevelName;
		public static bool quit;

		public static void LoadLevel(string name){
			if(!levels.ContainsKey(name)){
				Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			loadedLevelName = name;
			Scene.Load(levels[name]);
		}

		public static void Quit(){
			quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message){
			System.Console.Error.WriteLine(message);
		}
	}

	public class Sprite : Object {
		public Sprite(string name){
			this.name = name;
		}
	}

	public class AudioClip : Object {
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	// Host: the box is size wide and high around the object's position.
	public class Collider2D : Behaviour {
		public Vector3 size = new Vector3(1, 1, 0);
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public float emissionRate;

		public void Play(){ isPlaying = true; }
		public void Pause(){ isPlaying = false; }
		public void Stop(){ isPlaying = false; }
		public void Clear(){ }
	}

	// Host: a sound plays for length seconds, then stops.
	public class AudioSource : Behaviour {
		public float length = 1;
		internal float timeLeft;

		public bool isPlaying { get { return timeLeft > 0; } }

		public void Play(){
			timeLeft = length;
		}
	}

	public class Animator : Behaviour {
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value){
			bools[name] = value;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}
