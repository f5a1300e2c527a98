using UnityEngine;

namespace Eltanix {
	/// <summary>
	/// One live instance of T: the one that woke first, or one found or created on first use.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
		protected static T instance;

		public static T Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return instance;
			}
		}

		protected virtual void Awake() {
			if (instance == null) {
				instance = this as T;
			}
		}

		public virtual void OnDestroy() {
			if ((object)instance == this) {
				instance = null;
			}
		}
	}
}
