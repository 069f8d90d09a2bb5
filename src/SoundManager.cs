using UnityEngine;

/// <summary>
/// Owns the game's audio sources under the "_SoundManager" object.
/// </summary>
[AddComponentMenu("Ixrebex/Utils/Management/SoundManager")]
public class SoundManager : MonoBehaviour
{
	#region Instance
	static SoundManager mInstance = null;

	public static SoundManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject go = GameObject.Find("_SoundManager");

				if (go == null)
				{
					go = new GameObject("_SoundManager");
					go.transform.position = Vector3.zero;
					go.AddComponent<SoundManager>();
				}
				mInstance = go.GetComponent<SoundManager>();
			}
			return mInstance;
		}
	}
	#endregion

	#region Sources
	/* Stops and destroys every AudioSource under this object */
	public void ClearAllSources()
	{
		AudioSource[] sources = GetComponentsInChildren<AudioSource>();

		for (int i = 0; i < sources.Length; i++)
		{
			sources[i].Stop();
			Destroy(sources[i]);
		}
	}
	#endregion
}
