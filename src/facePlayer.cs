using UnityEngine;

public class facePlayer : MonoBehaviour {

    // Use this for initialization
    void Start () {

        Quaternion rotation = transform.rotation;

        rotation.Set(transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
    }
	
}
