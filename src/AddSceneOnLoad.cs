/*
 * Registers its GameObject as a scene root with GMBase on Start.
 */
using UnityEngine;

[AddComponentMenu("Ixrebex/Utils/Other/AddSceneOnLoad")]
public class AddSceneOnLoad : MonoBehaviour
{
    void Start()
    {
        GMBase.InstanceBase.AddScene(gameObject);
    }
}
