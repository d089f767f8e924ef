using UnityEngine;

public class facePlayer : MonoBehaviour {

    // Use this for initialization
    void Start () {
        transform.Rotate(0, 180, 0);
    }
	
}
