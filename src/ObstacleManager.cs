using UnityEngine;

/// <summary>
/// Marker component for the obstacles of a Paths segment.
/// </summary>
public class ObstacleManager : MonoBehaviour {
}
