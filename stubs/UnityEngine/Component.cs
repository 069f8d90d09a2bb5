// Stand-in for UnityEngine.Component, Transform, RectTransform and MonoBehaviour: messages by name, Awake/OnEnable/Start/Update and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject.transform; }
		}

		public override string name
		{
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return mGameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return mGameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return mGameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return mGameObject.GetComponentsInChildren<T>(includeInactive);
		}

		/// <summary>
		/// Calls the named method on every MonoBehaviour of this object, with the value when the
		/// method takes one parameter and without it when it takes none.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in new List<Component>(mGameObject.components))
			{
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour == null)
					continue;
				MethodInfo method = MonoBehaviour.FindMethod(c.GetType(), methodName, 1);
				if (method != null && (value == null || method.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
					received |= behaviour.Call(method, new object[] { value });
				else
					received |= behaviour.Call(methodName);
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal virtual void Kill()
		{
			mDestroyed = true;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> mChildren = new List<Transform>();
		Transform mParent;

		public Vector3 localPosition;

		public Vector3 position
		{
			get
			{
				if (mParent == null)
					return localPosition;
				Vector3 p = mParent.position;
				return new Vector3(p.x + localPosition.x, p.y + localPosition.y, p.z + localPosition.z);
			}
			set
			{
				Vector3 p = mParent == null ? Vector3.zero : mParent.position;
				localPosition = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z);
			}
		}

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null)
					mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null)
					value.mChildren.Add(this);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return mChildren.ToArray().GetEnumerator();
		}

		internal void TakeOver(Transform old)
		{
			localPosition = old.localPosition;
			parent = old.parent;
			old.parent = null;
			foreach (Transform child in old.mChildren.ToArray())
				child.parent = this;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class MonoBehaviour : Component
	{
		static Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		internal bool mAwake;
		internal bool mStarted;

		/// <summary>
		/// The method with that name and parameter count on the class or a base class, private or
		/// not.
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			string key = type.FullName + "." + name + "/" + parameterCount;
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameterCount)
					{
						found = m;
						break;
					}
				}
			}
			sMethods[key] = found;
			return found;
		}

		/// <summary>
		/// Calls the message if this behaviour has it; an exception is logged, as Unity does.
		/// </summary>
		internal bool Call(string methodName)
		{
			MethodInfo method = FindMethod(GetType(), methodName, 0);
			return method != null && Call(method, null);
		}

		internal bool Call(MethodInfo method, object[] arguments)
		{
			try
			{
				method.Invoke(this, arguments);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		/// <summary>
		/// Awake the first time, then OnEnable.
		/// </summary>
		internal void Enable()
		{
			if (mDestroyed)
				return;
			if (!mAwake)
			{
				mAwake = true;
				Call("Awake");
			}
			if (!mDestroyed)
				Call("OnEnable");
		}

		internal override void Kill()
		{
			if (mDestroyed)
				return;
			mDestroyed = true;
			if (mAwake)
				Call("OnDestroy");
			Host.sBehaviours.Remove(this);
		}

		/// <summary>
		/// Runs to the first yield at once; WaitForSeconds resumes in game time, anything else
		/// next frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.Coroutine co = new Host.Coroutine { owner = this, routine = routine };
			if (co.Step())
				Host.sCoroutines.Add(co);
		}

		public void StopAllCoroutines()
		{
			Host.sCoroutines.RemoveAll(co => ReferenceEquals(co.owner, this));
		}
	}
}
