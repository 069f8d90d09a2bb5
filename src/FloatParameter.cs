/*
 * Holds one float in the Inspector for GMBase.GetFloat to read.
 */
using UnityEngine;

[AddComponentMenu("Ixrebex/Utils/Parameter/FloatParameter")]
public class FloatParameter : MonoBehaviour {

	public float number = 0;

}
