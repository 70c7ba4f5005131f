/*
 * Wraps the enemy's Animator with Stop and Attack bools; the attack flag stays true until the base
 * layer returns to Idle, and Enemy1Script reads it to avoid restarting its attack effect.
 */
using UnityEngine;

public class Enemy1Skin : MonoBehaviour {
	
	Animator anim;
	public bool attack;
	bool canStop;
	AnimatorStateInfo currentBaseState;
	static int idleState = Animator.StringToHash("Base Layer.Idle");
	
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	void Update () {
		
		if (attack) {
			
			currentBaseState = anim.GetCurrentAnimatorStateInfo(0);
			
			// The flag clears only once the state machine itself is back in Idle, not when Attack
			// is set.
			if (currentBaseState.fullPathHash == idleState) {
				attack = false;
			}
			
		}
	}

	public void SetStop ()
	
	{
		anim.SetBool ("Stop", true);
	}
	
	public void SetAttack ()
	
	{		
		attack = true;
		anim.SetBool ("Stop", false);
		anim.SetBool ("Attack", attack);
	}
	
	public void SetIdle ()
	
	{
		attack = false;		
		anim.SetBool ("Attack", attack);
	}
	
}
