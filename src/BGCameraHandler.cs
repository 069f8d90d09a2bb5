using UnityEngine;

/// <summary>
/// Registers this camera as the manager's background camera, but only if the object is named
/// BG_Camera and no background camera is registered yet.
/// </summary>
[AddComponentMenu("Ixrebex/Utils/Other/BGCameraHandler")]
public class BGCameraHandler : MonoBehaviour 
{
	#region Fields
	private Camera bgCamera;
	public Color backgroundColour = Color.black;
	#endregion
	
	#region MonoBehaviour Methods
	void Start () 
	{
		bgCamera = gameObject.GetComponent<Camera>();
			
		if (bgCamera != null && GMBase.InstanceBase.bgCamera == null && bgCamera.gameObject.name == "BG_Camera")
		{
			GMBase.InstanceBase.bgCamera = bgCamera;
		}
		
		// Any camera that did not become the registered one while the slot is still empty uses the
		// skybox and backgroundColour instead.
		if (GMBase.InstanceBase.bgCamera == null && bgCamera != null)
		{
			bgCamera.clearFlags = CameraClearFlags.Skybox;
			bgCamera.backgroundColor = backgroundColour;
		}
	}
	#endregion
}
