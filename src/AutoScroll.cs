/*
 * Scrolls a ScrollRect from top to bottom at a steady rate once canScroll is set, then jumps back
 * to the top and repeats. Reset returns the view to the top and stops it.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Ixrebex/Utils/UI/AutoScroll")]
public class AutoScroll : MonoBehaviour 
{
	#region Variables
	public ScrollRect scrollView;
	public float speedModifier = 0.05f;

	private float mPosition;
	private bool startScroll = false;
	#endregion
	
	#region Properties
	/// <summary>
	/// Normalized vertical position: 1 is the top of the content and 0 is the bottom.
	/// </summary>
	public float position
	{
		get { return mPosition; }
	}

	public bool canScroll
	{
		get { return startScroll; }
		set { startScroll = value; }
	}
	#endregion

	#region MonoBehaviour Methods
	void Start()
	{
		mPosition = scrollView.verticalNormalizedPosition;
	}

	void Update () 
	{	
		if (startScroll)
		{	
			// The position is applied before it is decreased, so a value at or below 0 is never
			// shown. With speedModifier 0.05 a full pass takes about 20 seconds before wrapping to
			// 1.
			scrollView.verticalNormalizedPosition = mPosition;
			mPosition += Time.smoothDeltaTime * -speedModifier;

			if (mPosition <= 0)
			{
				mPosition = 1;
			}
		}
	}
	#endregion

	#region Functions
	public void Reset()
	{
		mPosition = 1;
		scrollView.verticalNormalizedPosition = mPosition;
		startScroll = false;
	}
	#endregion
}
