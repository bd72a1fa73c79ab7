/*
 * Loads the texture named by XPSettings.currentBike from Resources and puts it on the material of
 * every child renderer.
 */
using UnityEngine;

public class ChangeSkateMats : MonoBehaviour
{
    private void Awake()
    {
        print(XPSettings.currentBike);
        Renderer[] rend = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rend)
        {
            r.material.mainTexture = Resources.Load(XPSettings.currentBike) as Texture;
        }
    }
}
