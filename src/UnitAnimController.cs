/*
 * Plays a unit's animator states and records whether it has died or retreated. Each action is
 * ignored once either flag is set, so the unit's last state stays. ArmyAttack reads IsDead and
 * Retreated to decide on deaths and attacks.
 */
using UnityEngine;

public class UnitAnimController : MonoBehaviour {
    private Animator anim;

    private bool isDead;
    private bool retreated;

    public bool IsDead { get { return isDead; } set { isDead = value; } }
    public bool Retreated { get { return retreated; } set { retreated = value; } }

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
    }
    
    // Update is called once per frame
    void Update () {
    }

    public void retreat()
    {
        if (!IsDead && !retreated)
        {
            anim.Play("RunBackState");
            // Set after the state starts, so from here on attack, hit and death requests are all
            // ignored.
            retreated = true;
        }
    }


    public void attack() {
        if (!IsDead && !retreated) {
            anim.Play("AttackState");
        }
    }

    public void getHit() {
        if (!IsDead && !retreated)
        {
            // Layer -1 lets the animator find the state, and time 0 restarts the clip, so repeated
            // hits replay it from the start.
            anim.Play("HurtState", -1, 0f);
        }
    }

    public void died() {
        if (!IsDead && !retreated)
        {
            Debug.Log("Character has Died");
            // Starts the dying clip 10% in; the flag set next marks the unit as handled for
            // ArmyAttack.
            anim.Play("DyingState", -1, 0.1f);
            IsDead = true;
        }
    }
}
