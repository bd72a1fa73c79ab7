using UnityEngine;

/// <summary>
/// A touch button that SkateTest only holds in a field.
/// </summary>
public class TouchMe : MonoBehaviour
{
}
