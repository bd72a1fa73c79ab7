using UnityEngine;

/// <summary>
/// Removed in the bought version; with removeIfNotBought set it is removed in the free version
/// instead.
/// </summary>
public class RemoveIfBought : MonoBehaviour {

    public bool removeIfNotBought;

    private void Awake()
    {
        if (XPSettings.isBoughtVersion && !removeIfNotBought)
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
