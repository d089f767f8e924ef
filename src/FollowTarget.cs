using UnityEngine;

public class FollowTarget : MonoBehaviour {

    public Transform charPos;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Keeps this object 2.5 units above charPos every frame.
        this.transform.position = new Vector3(charPos.position.x, charPos.position.y + 2.5f, charPos.position.z);
	}
}
