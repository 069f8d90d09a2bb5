/*
 * Calls DontDestroyOnLoad on its GameObject every frame, keeping it through non-additive scene
 * loads.
 */
using UnityEngine;

[AddComponentMenu("Ixrebex/Utils/Other/MakePersistent")]
public class MakePersistent : MonoBehaviour 
{
	#region MonoBehaviour Functions
	void Update () 
	{
		DontDestroyOnLoad(gameObject);
	}
	#endregion
}
