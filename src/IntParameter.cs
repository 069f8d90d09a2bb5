/*
 * Holds one int in the Inspector for GMBase.GetInt to read.
 */
using UnityEngine;

[AddComponentMenu("Ixrebex/Utils/Parameter/IntParameter")]
public class IntParameter : MonoBehaviour {
	
	public int number = 0;

}
