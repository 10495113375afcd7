/*
 * One-time clickable end trigger. The click records the completed game, plays the ending audio and
 * starts a timed chain of invokes: a knock after 50 seconds, the door bursting open 3 seconds
 * later, and the run sound 0.5 seconds after that. Charlie is handed to its pathing 1.5 seconds
 * later, 55 seconds after the click.
 */
using UnityEngine;

public class interaction_player_camera : interaction_player_object
{
    private bool triggered;
    public GameObject door;
    public GameObject fire;
    public Charlie charlie;
    public CharliePathing charliepath;

    // Use this for initialization
    void OnEnable()
    {
        // Runs the inherited Start from here, then disables this component.
        Start();
        enabled = false;
        cHighlightColor = cObjectiveColor;
        _ObjectClicked = new ObjectClickedEvent(OnObjectClicked);
    }

    void OnObjectClicked(bool pbClicked)
    {
        if (pbClicked && !triggered)
        {
            bHighlightable = false;
            triggered = true;
            SaveManager.SetInt("CompletedGame", 1);
            Invoke("BashDoor", 50f);
            audioEngine.end.Play(1f, gameObject);
            Game.controls.pauseable = false;
        }
    }

    void BashDoor()
    {
        controls.pauseable = false;
        audioEngine.jarringknock.Play(1f, door);
        Invoke("SlamOpenDoor", 3f);
    }

    void SlamOpenDoor()
    {
        charlie.timesEncountered = 2;
        charlie.endgame = true;
        fire.SetActive(false);
        audioEngine.doorSlamOpen.Play(1f, door);
        Invoke("Chase", .5f);
        iTween.RotateTo(door, iTween.Hash("y", 90, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutBounce));
    }

    void Chase()
    {
        audioEngine.charlierun.Play(1f, charlie.gameObject);
        Invoke("Chase2", 1.5f);
    }

    void Chase2()
    {
        charliepath.TrackPlayer();
    }
}
