using UnityEngine;

/// <summary>
/// Test harness: keys 1 and 2 and the mouse buttons play each combat state directly, with no death
/// or retreat checks.
/// </summary>
public class testAnimController : MonoBehaviour {

    private Animator anim;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown("1"))
        {
            anim.Play("RunBackState");
        }
        if (Input.GetKeyDown("2"))
        {
            anim.Play("AttackState");
        }
        if (Input.GetMouseButtonDown(0)) //left mouse button
        {
            anim.Play("HurtState");
        }
        if (Input.GetMouseButtonDown(1)) //right mouse button
        {
            anim.Play("DyingState", -1, 0.1f);
        }
	}
}
