/*
 * Clicking the bear once freezes the player, blocks pausing and ends highlighting. Over the next
 * 8.5 seconds the view fades to grey while a riser plays, and then the CHARLIE level loads behind
 * a white loading screen.
 */
using UnityEngine;
using System.Collections;
using ExtraFunctions;
using static LoadingScreen;

public class interaction_player_bear : interaction_player_object
{
    void OnEnable()
    {
        cHighlightColor = cObjectiveColor;
        _ObjectClicked = new ObjectClickedEvent(OnObjectClicked);
    }

    private bool clicked;
    void OnObjectClicked(bool pbClicked)
    {
        if (!bHighlightable) return;
        if (pbClicked && !clicked)
        {
            Game.glitch.desaturation.enabled = true;
            controls.TogglePlayerControls(false);
            controls.pauseable = false;
            bHighlightable = false;
            clicked = true;
            StartCoroutine(LoadCharlie());
        }
    }

    IEnumerator LoadCharlie()
    {
        audioEngine.isolate.Stop();
        audioEngine.whisperRiser.Play(1f, startgame.loadercache.gameObject);

        float delay = 8.5f, increment = .1f, i = 0;
        while (i < delay)
        {
            // i advances 0.1 every 0.1 s, so the fade takes about 85 steps; halfway, at i = 4.25,
            // desaturation is 0.5.
            glitch.desaturation.desaturateAmount = Mathf.Clamp01(i / delay);
            yield return new WaitForSeconds(increment);
            i += increment;
        }
        Load(D.Level.CHARLIE, loadScreens.WHITE, false, .005f);
    }
}
