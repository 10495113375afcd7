using UnityEngine;
using System.Collections;

/// <summary>
/// The facility chaser: once enabled it stalks the player at a walk, after StartChasing at a run,
/// and pounces within reach (its animation's events play the attack). RunAway ends the attack: it
/// runs off and switches itself off.
/// </summary>
public class ChaserV2 : MonoBehaviour
{
	public float attackDistance = 2f;
	public float runDistance = 30f;
	public float runTime = 5f;

	private GenericNavmeshAgentController nav;
	private ChaserAnimation anim;
	private bool chasing;
	private bool attacking;

	void Awake()
	{
		nav = GetComponent<GenericNavmeshAgentController>();
		anim = GetComponent<ChaserAnimation>();
	}

	public void isEnabled(bool on)
	{
		// Enabling a chaser that is already on leaves its chase as it is.
		if (on && enabled) return;
		enabled = on;
		chasing = false;
		attacking = false;
		nav.OnTargetReached();
	}

	public void StartChasing()
	{
		isEnabled(true);
		chasing = true;
	}

	void Update()
	{
		if (attacking) return;
		Vector3 target = Game.player.transform.position;
		nav.SetDestination(target, chasing);
		anim.anim.CrossFade(chasing ? "run" : "walk");
		if (Vector3.Distance(transform.position, target) < attackDistance)
		{
			attacking = true;
			nav.OnTargetReached();
			anim.anim.Play("pounce");
			Game.view.timeshurt++;
			Game.view.Hurt = 100f;
		}
	}

	IEnumerator RunAway()
	{
		anim.anim.CrossFade("run");
		nav.SetDestination(transform.position + (transform.position - Game.player.transform.position).normalized * runDistance, true);
		yield return new WaitForSeconds(runTime);
		isEnabled(false);
	}
}
