using UnityEngine;

/// <summary>
/// Always removed in the bought version; with removeIfNotBought set it is also removed otherwise,
/// so it disappears in both cases.
/// </summary>
public class RemoveIfBought : MonoBehaviour {

    public bool removeIfNotBought;

    private void Awake()
    {
        if (XPSettings.isBoughtVersion)
        {
            Destroy(gameObject);
        }

        if (removeIfNotBought)
        {
            if (!XPSettings.isBoughtVersion)
            {
                Destroy(gameObject);
            }
        }
      

    }
}
