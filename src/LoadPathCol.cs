using UnityEngine;

/// <summary>
/// The trigger at the start of a road piece; road is the piece it opens.
/// </summary>
public class LoadPathCol : MonoBehaviour {
	public RoadInfo road;
}
