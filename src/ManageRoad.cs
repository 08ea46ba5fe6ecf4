using UnityEngine;

/// <summary>
/// The road's manager, referenced by the camera rigs; none of them call it.
/// </summary>
public class ManageRoad : MonoBehaviour {
}
