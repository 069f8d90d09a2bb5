// Stand-in for UnityEngine.Object: a name, and a reference that compares equal to null once it is destroyed.
using System;

namespace UnityEngine
{
	public class Object
	{
		string mName = string.Empty;
		internal bool mDestroyed;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.mDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal virtual Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		public static Object Instantiate(Object original)
		{
			return original.Clone();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			if (copy is GameObject)
				((GameObject)copy).transform.position = position;
			return copy;
		}

		/// <summary>
		/// Destroys at once: OnDestroy runs on each behaviour of the object and of its children.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
				return;
			if (obj is GameObject)
				((GameObject)obj).DestroyTree();
			else if (obj is Component)
				((Component)obj).gameObject.RemoveComponent((Component)obj);
			else
				obj.mDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Host.sPersistent.Add(target);
		}
	}
}
