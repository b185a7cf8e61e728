// A plain stand-in for Unity's objects, components and transforms; not the engine.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;

		internal virtual bool alive { get { return true; } }

		public static implicit operator bool(Object obj){
			return obj != null && obj.alive;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			return Scene.Instantiate((GameObject)original, position, rotation);
		}

		// The object goes at the end of the step.
		public static void Destroy(Object obj){
			if(obj is GameObject gameObject){
				Scene.doomed.Add(gameObject);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awake, started;

		internal override bool alive { get { return gameObject.alive; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>(){ return gameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInChildren<T>(){ return gameObject.GetComponentsInChildren<T>(); }

		internal Component Copy(GameObject owner){
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awake = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal GameObject parent;
		internal List<GameObject> children = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		internal override bool alive { get { return !destroyed; } }

		// Host: a root goes into the scene unless it is a prefab.
		public GameObject(string name, GameObject parent = null, bool prefab = false){
			this.name = name;
			this.parent = parent;
			transform = new Transform { gameObject = this };
			if(parent != null){
				parent.children.Add(this);
			}else if(!prefab){
				Scene.roots.Add(this);
			}
		}

		// Host: the inspector's components.
		public T AddComponent<T>() where T : Component, new(){
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		public T GetComponent<T>(){
			foreach(Component component in components){
				if(component is T found){
					return found;
				}
			}
			return default;
		}

		public T GetComponentInParent<T>(){
			for(GameObject g = this; g != null; g = g.parent){
				T found = g.GetComponent<T>();
				if(found != null){
					return found;
				}
			}
			return default;
		}

		public T GetComponentInChildren<T>(){
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default;
		}

		public T[] GetComponentsInChildren<T>(){
			List<T> all = new List<T>();
			Collect(all);
			return all.ToArray();
		}

		void Collect<T>(List<T> all){
			foreach(Component component in components){
				if(component is T found){
					all.Add(found);
				}
			}
			foreach(GameObject child in children){
				child.Collect(all);
			}
		}

		internal void Doom(){
			destroyed = true;
			children.ForEach(child => child.Doom());
		}

		public static GameObject FindWithTag(string tag){
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag){
			return Scene.Objects().FindAll(g => g.tag == tag).ToArray();
		}
	}

	// A child's position turns with its parent's z rotation; only z rotations exist in 2D.
	public class Transform : Component {
		internal Vector3 local;
		internal float angle;

		Transform parent { get { return gameObject.parent == null ? null : gameObject.parent.transform; } }
		float turn { get { return (parent == null ? 0 : parent.turn) + angle; } }

		public Vector3 position {
			get { return parent == null ? local : parent.position + Turn(local, parent.turn); }
			set { local = parent == null ? value : Turn(value - parent.position, -parent.turn); }
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = new Vector3(0, 0, (turn % 360 + 360) % 360) }; }
			set { angle = value.eulerAngles.z - (parent == null ? 0 : parent.turn); }
		}

		public void Rotate(Vector3 eulers){
			angle += eulers.z;
		}

		static Vector3 Turn(Vector3 v, float degrees){
			double radians = degrees * System.Math.PI / 180;
			float cos = (float)System.Math.Round(System.Math.Cos(radians), 6);
			float sin = (float)System.Math.Round(System.Math.Sin(radians), 6);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }
	}
}
