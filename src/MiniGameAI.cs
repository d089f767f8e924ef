using UnityEngine;

/// <summary>
/// Declares Neutral, Attack and Ally states; nothing in this class calls them.
/// </summary>
public class MiniGameAI : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void Neutral()
    {
        
    }

    private void Attack()
    {
        
    }

    private void Ally()
    {
        
    }
    

    

}
