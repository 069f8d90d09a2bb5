/*
 * Makes sure GMBase ends up holding an AudioListener. It registers this object's own listener if
 * the manager has none yet. If neither this object nor the manager has one, it adds a listener
 * here and registers that.
 */
using UnityEngine;

[AddComponentMenu("Ixrebex/Utils/Other/AudioListenerHandler")]
public class AudioListenerHandler : MonoBehaviour
{
    AudioListener listener;
    // Use this for initialization
    void Start()
    {
        listener = gameObject.GetComponent<AudioListener>();

        // If the manager already holds a listener, this object's listener is left as it is and is
        // not registered.
        if (listener != null && GMBase.InstanceBase.listener == null)
        {
            GMBase.InstanceBase.listener = listener;
        }


        if (GMBase.InstanceBase.listener == null && listener == null)
        {
            listener = gameObject.AddComponent<AudioListener>();
            GMBase.InstanceBase.listener = listener;
        }
    }
}
