/*
 * Moves a UIProgressBar's value toward amount by a fixed 0.005 per frame. The increase flag
 * decides the only direction it will move. BarAnimating reports whether that movement is still
 * pending, and Instant skips the animation.
 */
using UnityEngine;

[AddComponentMenu("Ixrebex/Utils/UI/BarValueInterpolator")]
public class BarValueInterpolator : MonoBehaviour
{
	public UIProgressBar bar = null;
	public float amount = 0.0f;
	public bool increase = false;

	#region MonoBehaviour Functions

	void Awake()
	{
		// Starting at the target means nothing animates until amount changes.
		bar.Value = amount;
	}
	// Update is called once per frame
	void Update()
	{
		if (increase)
		{
			if (bar.Value < amount)
			{
				if (bar.Value == amount) return;

				// The step is per frame, not per second, so going from 0 to 1 takes 200 frames
				// whatever the frame rate.
				bar.Value += 0.005f;
			}
		}

		else if (bar.Value > amount)
		{
			if (bar.Value == amount) return;

			bar.Value -= 0.005f;
		}
	}
	#endregion

	#region Methods
	public void Instant(float progress)
	{
		bar.Value = progress;
		amount = progress;
	}
	
	/// <summary>
	/// Mirrors the conditions in Update, so it turns false on the frame the value reaches or passes
	/// amount.
	/// </summary>
	public bool BarAnimating()
	{
		bool animating = false;

		if (increase)
		{
			if (bar.Value < amount)
				animating = true;
		}
		else
		{
			if (bar.Value > amount)
				animating = true;
		}

		return animating;
	}
	#endregion
}
