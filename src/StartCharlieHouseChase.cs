using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the scripted chase start when the player walks into this trigger: spawn and face the
/// actor, run, go berserk and scream, then hand over to CharlieChase.
/// </summary>
public class StartCharlieHouseChase : MonoBehaviour
{
    /// <summary>
    /// The actor GameObject to play the start animation on.
    /// </summary>
    public GameObject actor;

    /// <summary>
    /// The spawning location of the actor.
    /// </summary>
    public GameObject spawn;

    /// <summary>
    /// The destination the actor should look at when preparing to chase the player.
    /// </summary>
    public Transform destination;

    /// <summary>
    /// Whether this script is active.
    /// </summary>
    private bool isActive;

    /// <summary>
    /// Starts the chase sequence once the player collides with the attached GameObject.
	/// @param other The Collider to test against.
    /// </summary>
    private IEnumerator OnTriggerEnter(Collider other)
    {
        // isActive stops a second entry from restarting the sequence while its waits are still
        // running.
        if (other.gameObject == Game.player && !isActive)
        {
            //if player hasn't reached the spot in time, restart level after event
            isActive = true;
            //note: restart anyway after death
            GameManager.retry = 3;
            // Pausing during the timed waits could leave the sequence half-played, so pausing is
            // turned off here.
            Game.controls.pauseable = false;

            Transform actorTransform = actor.transform;

            // The actor is placed and aimed before SetActive so it never shows for a frame at its
            // old pose.
            actorTransform.position = spawn.transform.position;
            actorTransform.LookAt(destination.position);

            //activate actor and set as active
            actor.SetActive(true);
            Animator actorAnimator = actor.GetComponent<Animator>();
            actorAnimator.SetBool("Running", true);
            yield return new WaitForSeconds(.5f);

            //Play a scream and scare the player
            actorAnimator.SetBool("Bezerk", true);
            actorAnimator.SetBool("Running", false);
            yield return new WaitForSeconds(1f);

            // The sequence takes about 6 seconds in total (0.5 + 1 + 4 + 0.5) before the chase
            // starts.
            Game.audioEngine.runforyourlife.Play(.5f);
            Game.audioEngine.charliescream.Play(1f, actor);
            yield return new WaitForSeconds(4f);

            //Start running loop and chase player
            actorAnimator.SetBool("Bezerk", false);
            actorAnimator.SetBool("Running", true);
            yield return new WaitForSeconds(.5f);

            Game.audioEngine.charlierunloop.Play(1f, actor);
            actor.GetComponent<CharlieChase>().ChasePlayer();
            // Removes only this component, so the trigger can never start the sequence again.
            Destroy(this);
        }
    }
}
