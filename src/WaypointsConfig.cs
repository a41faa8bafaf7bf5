using UnityEngine;

/// <summary>
/// Holds a per-waypoint Index set in the inspector. Start does nothing.
/// </summary>
public class WaypointsConfig : MonoBehaviour {

	// Use this for initialization
    public int Index;
	void Start () {
	    
	}
	
}
