using UnityEngine;

/// <summary>
/// Holds no state and does nothing when constructed.
/// </summary>
public class TurnController {

	// Use this for initialization
	public TurnController () {
	
	}
    
}
