// Stand-in for EZ GUI's UIProgressBar: a value kept within 0..1; nothing is drawn.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	float mValue;

	public float Value
	{
		get { return mValue; }
		set { mValue = value < 0.0f ? 0.0f : (value > 1.0f ? 1.0f : value); }
	}
}
