// Stand-in for InControl's InControlManager: holds the custom profile names and updates the devices each frame.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public class InControlManager : MonoBehaviour
	{
		public List<string> customProfiles = new List<string>();
		public bool enableXInput;

		void Update()
		{
			InputManager.Update();
		}
	}
}
