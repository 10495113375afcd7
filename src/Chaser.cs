/*
 * A four-state chaser. SetState does the one-time work of entering a state: it plays or
 * cross-fades an animation, and it stops or routes the MoveWithAnimation found in Awake. Update
 * checks the player's position every frame, moves from CHASING to ATTACKING within reach, and
 * switches the component off once a run has stopped.
 */
using UnityEngine;

/// <summary>
/// The first chaser: chases the player, pounces within reach (its animation's events play the
/// attack) and, once RUNNING, runs away and switches itself off.
/// </summary>
public class Chaser : MonoBehaviour
{
	public enum aistates { IDLE, CHASING, ATTACKING, RUNNING }

	public aistates state;
	public MoveWithAnimation nav;
	public float attackDistance = 2f;
	public float runDistance = 30f;

	void Awake()
	{
		nav = GetComponent<MoveWithAnimation>();
	}

	public void isEnabled(bool on)
	{
		enabled = on;
		SetState(on ? aistates.CHASING : aistates.IDLE);
	}

	public void SetState(aistates newState)
	{
		state = newState;
		switch (state)
		{
		case aistates.IDLE:
			nav.Stop();
			break;
		case aistates.CHASING:
			nav.anim.CrossFade("run");
			break;
		case aistates.ATTACKING:
			nav.Stop();
			nav.anim.Play("pounce");
			// This runs only on entering ATTACKING, so each pounce counts once in timeshurt.
			Game.view.timeshurt++;
			Game.view.Hurt = 100f;
			break;
		case aistates.RUNNING:
			nav.anim.CrossFade("run");
			// The target point lies runDistance away, directly away from the player. With the
			// player at the origin and the chaser at (3,0,4), the direction is (0.6,0,0.8) and the
			// target is (21,0,28).
			nav.SetDestination(transform.position + (transform.position - Game.player.transform.position).normalized * runDistance);
			break;
		}
	}

	void Update()
	{
		Vector3 target = Game.player.transform.position;
		if (state == aistates.CHASING)
		{
			nav.SetDestination(target);
			// Once ATTACKING, Update matches neither branch, so the chaser stays there until
			// something else calls SetState.
			if (Vector3.Distance(transform.position, target) < attackDistance) SetState(aistates.ATTACKING);
		}
		else if (state == aistates.RUNNING && !nav.moving)
		{
			// Turns the component off, so Update stops, and sets IDLE, which stops the movement.
			isEnabled(false);
		}
	}
}
