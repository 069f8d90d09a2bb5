/*
 * Holds one bool in the Inspector for GMBase.GetBool to read.
 */
using UnityEngine;

[AddComponentMenu("Ixrebex/Utils/Parameter/BoolParameter")]
public class BoolParameter : MonoBehaviour {

	public bool state = false;
}
