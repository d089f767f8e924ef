using UnityEngine;

/// <summary>
/// Holds no state and does nothing when constructed.
/// </summary>
public class Player {

	// Use this for initialization
	public Player () {
		
	}
}
