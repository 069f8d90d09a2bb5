// Stand-in for UnityEngine.GameObject: components, activation with Awake on first activation and OnEnable on each, and lookup by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		List<Component> mComponents = new List<Component>();
		Transform mTransform;
		bool mActiveSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			Host.sObjects.Add(this);
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return mActiveSelf && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// When this turns the object from inactive to active in the hierarchy, its behaviours and
		/// those of its active children get Awake the first time and OnEnable each time.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			mActiveSelf = value;
			if (!wasActive && activeInHierarchy)
				EnableTree();
		}

		void EnableTree()
		{
			foreach (Component c in mComponents.ToArray())
			{
				if (c is MonoBehaviour)
					((MonoBehaviour)c).Enable();
			}
			foreach (Transform child in mTransform.mChildren.ToArray())
			{
				if (child.gameObject.mActiveSelf)
					child.gameObject.EnableTree();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds the [RequireComponent] types first; Awake and OnEnable run at once when the object
		/// is active in the hierarchy, else at its activation.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.m_Type) == null)
					AddComponent(require.m_Type);
			}

			Component component = (Component)Activator.CreateInstance(type);
			component.mGameObject = this;
			if (component is Transform)
			{
				// A RectTransform takes the place of the plain Transform.
				((Transform)component).TakeOver(mTransform);
				mComponents[mComponents.IndexOf(mTransform)] = component;
				mTransform = (Transform)component;
				return component;
			}

			mComponents.Add(component);
			if (component is MonoBehaviour)
			{
				Host.sBehaviours.Add((MonoBehaviour)component);
				if (activeInHierarchy)
					((MonoBehaviour)component).Enable();
			}
			return component;
		}

		internal void RemoveComponent(Component component)
		{
			mComponents.Remove(component);
			component.Kill();
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
			{
				if (type.IsInstanceOfType(c) && c != null)
					return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		/// <summary>
		/// This object's components and those of its children, depth first; inactive children only
		/// when asked for.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			foreach (Component c in mComponents)
			{
				if (c is T && c != null)
					found.Add((T)(object)c);
			}
			foreach (Transform child in mTransform.mChildren)
			{
				if (includeInactive || child.gameObject.mActiveSelf)
					child.gameObject.Collect(found, includeInactive);
			}
		}

		internal IEnumerable<Component> components
		{
			get { return mComponents; }
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.sObjects)
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		internal override Object Clone()
		{
			GameObject copy = new GameObject(name + "(Clone)");
			copy.transform.localPosition = mTransform.localPosition;
			foreach (Component c in mComponents)
			{
				if (!(c is Transform))
					copy.AddComponent(c.GetType());
			}
			return copy;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in mTransform.mChildren.ToArray())
				child.gameObject.DestroyTree();
			mDestroyed = true;
			mTransform.parent = null;
			foreach (Component c in mComponents.ToArray())
				c.Kill();
			Host.sObjects.Remove(this);
		}
	}
}
