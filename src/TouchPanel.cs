using UnityEngine;

/// <summary>
/// Only its object is shown and hidden (TouchManager).
/// </summary>
public class TouchPanel : MonoBehaviour
{
}
