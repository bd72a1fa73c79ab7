using UnityEngine;

/// <summary>
/// The drive touch button that SkateTest only holds in a field.
/// </summary>
public class TouchMeDrive : MonoBehaviour
{
}
