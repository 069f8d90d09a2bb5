using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads resources once per path and keeps them until ClearResources; activates objects safely.
/// </summary>
public static class ObjectManager
{
	#region Resources
	static Dictionary<string, Object> mResources = new Dictionary<string, Object>();

	public static Object LoadResource(string folder, string name)
	{
		string path = folder + name;
		Object resource;

		if (!mResources.TryGetValue(path, out resource))
		{
			resource = Resources.Load(path);
			mResources[path] = resource;
		}
		return resource;
	}

	public static void ClearResources()
	{
		mResources.Clear();
	}
	#endregion

	#region Objects
	/* A null object, such as a button a scene leaves unset, is passed over */
	public static void Set_Active(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}
	#endregion
}
