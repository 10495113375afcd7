/*
 * Clicking any toy moves it to the origin, plays the pickup sound and shows the toy message, and
 * the first click while toys are active also starts a scripted Charlie sequence. That sequence
 * first deactivates every toy so no other click restarts it. It then wakes the actor, who faces
 * moveTo, runs, goes berserk and runs again before CharlieChase takes over. Meanwhile a watcher
 * starts an encounter if the player comes within 2.5 units.
 */
using System.Collections;
using UnityEngine;
public class interaction_player_CharlieToy : interaction_player_object
{
	public GameObject actor;
	public Transform moveTo;
	public Transform turnTo;
    [HideInInspector]
    public bool isActive = true;

    private CharlieChase chaseScript;
    private Transform actorTransform;
	
    void OnEnable()
    {
        cHighlightColor = cObjectiveColor;
    }

    public override void PlayerClicked()
	{
        if (isActive)
        {
            StartCoroutine(ActivateCharlie());
        }

        // Moving the toy rather than disabling it keeps this component, and the coroutines it
        // owns, running.
        transform.position = Vector3.zero;
        audioEngine.genericpickupsound.Play();
        gamegui.InitializeGUI("toy", 3f, GUIManager.displayanimations.FADEINOUT, 1);
	}

    IEnumerator ActivateCharlie()
    {
        GameManager.retry = 2;
        Game.controls.pauseable = false;
        foreach (interaction_player_CharlieToy toy in FindObjectsOfType(typeof(interaction_player_CharlieToy)) as interaction_player_CharlieToy[]) { toy.isActive = false; }
        yield return new WaitForSeconds(Random.Range(5, 6));
        Animator actorAnimator = actor.GetComponent<Animator>();
        chaseScript = actor.GetComponent<CharlieChase>();
        actorTransform = actor.transform;
        actor.SetActive(true);
        audioEngine.charlierunuptodoor.Play(1f, actor);

        // After the actor activates, the later cues fall at 6.23 s, 6.73 s, 11.73 s and 12.48 s,
        // and the chase begins at 12.73 s.
        yield return new WaitForSeconds(6.23f);
        actorTransform.LookAt(moveTo.position);
        actorAnimator.SetBool("Running", true);
        yield return new WaitForSeconds(.5f);
        StartCoroutine(AttackIfPlayerTooClose());
        actorAnimator.SetBool("Bezerk", true);
        actorAnimator.SetBool("Running", false);
        yield return new WaitForSeconds(5f);
        actorAnimator.SetBool("Bezerk", false);
        actorAnimator.SetBool("Running", true);
        yield return new WaitForSeconds(.75f);
        audioEngine.charlierunloop.Play(1f, actor);
        yield return new WaitForSeconds(.25f);
        chaseScript.ChasePlayer();
    }

    IEnumerator AttackIfPlayerTooClose()
    {
        Transform playerTransform = Game.player.transform;
        while (true)
        {
            float distanceToPlayer = Vector3.Distance(playerTransform.position, actor.transform.position);
            if (distanceToPlayer < 2.5)
            {
                StartCoroutine(chaseScript.Encounter());
                break;
            }
            yield return null;
        }
    }
}
