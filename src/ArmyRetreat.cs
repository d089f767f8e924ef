/*
 * Makes an army retreat. Each unit first plays its run-back animation. From then on, every frame,
 * the army slides backwards and its materials fade out. onClick and onClick_Enemy call retreat and
 * then raise a fading flag. Update tests that flag each frame, so the player side drifts toward
 * negative local x and the enemy side toward positive.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmyRetreat : MonoBehaviour {

    private List<GameObject> myUnits;
    private List<GameObject> opposingUnits;

    /// <summary>
    /// Nothing here clears these flags, so once set, fade runs every frame from then on.
    /// </summary>
    private bool isFading;
    private bool isFading_Enemy;

    
    // Use this for initialization
    void Start () {
        //Get army of player
        myUnits = new List<GameObject>(GameObject.FindGameObjectsWithTag("Player"));

        //Get army of enemy
        opposingUnits = new List<GameObject>(GameObject.FindGameObjectsWithTag("Enemy"));
    }
	
	// Update is called once per frame
	void Update () {
		if (isFading)
        {
            fade(myUnits, true);
        }
        if (isFading_Enemy)
        {
            fade(opposingUnits, false);
        }

    }

    public void onClick()
    {
        retreat(myUnits);
        isFading = true;
        
    }
        
    public void onClick_Enemy()
    {
        retreat(opposingUnits);
        isFading_Enemy = true;
    }
    

    /// <summary>
    /// Only starts the animation; the retreat skips units that are dead or have already retreated.
    /// </summary>
    public void retreat(List<GameObject> retreatingArmy)
    {
        foreach (GameObject character in retreatingArmy)
        {
            UnitAnimController animCtrl = character.GetComponentInChildren<UnitAnimController>();
            animCtrl.retreat();
        }
        
    }
    
    public void fade(List<GameObject> fadingUnits, bool facingEast)
    {
        float x;
        if (facingEast)
            x = 1;
        else
            x = -1;
        //move character backwards
        foreach (GameObject unit in fadingUnits)
        {
            // Translate works in local space by default. With facingEast true the step is
            // -deltaTime on x, so the unit moves one unit per second backwards.
            unit.transform.Translate(new Vector3(x * -1 * Time.deltaTime, 0, 0));
            //Get a list of sub-characters
            List<Renderer> renderers = new List<Renderer>();
            // Renderers are gathered only two and three levels below the unit; renderers on the
            // unit itself or on its direct children are not faded.
            foreach (Transform child in unit.transform)
            {
                foreach (Transform subChild in child.transform)
                {
                    Renderer renderer = subChild.GetComponent<Renderer>();
                    if (renderer != null)
                    {
                        renderers.Add(renderer);
                    }
                    foreach (Transform subSubChild in subChild.transform)
                    {
                        Renderer subRenderer = subSubChild.GetComponent<Renderer>();
                        if (subRenderer != null)
                        {
                            renderers.Add(subRenderer);
                        }
                    }
                }
            }
            foreach (Renderer renderer in renderers)
            {
                foreach (Material mat in renderer.materials)
                {
                    Color color = mat.color;
                    // Alpha falls 0.3 per second: a fully opaque material reaches zero after about
                    // 3.3 seconds and is then clamped there.
                    color.a -= 0.3f * Time.deltaTime;
                    if (color.a < 0.0f)
                    {
                        color.a = 0.0f;
                    }
                    mat.color = color;
                }
            }
        }
    }
}
