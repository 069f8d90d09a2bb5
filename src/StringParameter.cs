/*
 * Holds one string in the Inspector for GMBase.GetString to read.
 */
using UnityEngine;

[AddComponentMenu("Ixrebex/Utils/Parameter/StringParameter")]
public class StringParameter : MonoBehaviour {
	
	public string text = string.Empty;

}
