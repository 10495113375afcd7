/*
 * Crossfades ambience by distance: as the hit distance shrinks inside the activation distance, the
 * bass ambience rises and the outside wind falls. Enabling the component stops the regular
 * ambiance and starts the bass loop.
 */
using UnityEngine;

public class SoundVolume : TweenVolume
{
    private bool initialized;

    public SoundVolume()
    {
    }

    private void Start()
    {
        this.player = Game.player;
        initialized = true;
        base.Start();
    }

    private void OnEnable()
    {
        // Unity runs OnEnable before Start, so this flag keeps the first enable from touching the
        // ambiance.
        if (!initialized)
        {
            return;
        }
        Game.ambiance.CancelInvoke();
        Game.ambiance.enabled = false;
        if (!Game.audioEngine.bassambiance.isPlaying(""))
        {
            Game.audioEngine.bassambiance.Play(0f, null, "", 500f, false);
        }
    }

    private void Update()
    {
        base.Update();
        // With activationDistance 20 and hitDistance 5, proximity is 0.75, so bass plays at 0.75
        // and wind at a quarter of windvolume. Lerp clamps its input, so a hit beyond the
        // activation distance gives bass 0 and full wind.
        float proximity = (this.activationDistance - this.hitDistance) / this.activationDistance;
        float bassvolume = Mathf.Lerp(0f, 1f, proximity);
        float windvolume = Mathf.Lerp(Game.ambiance.windvolume, 0f, proximity);
        Game.audioEngine.bassambiance.Volume(bassvolume, "");
        Game.audioEngine.outsidewind.Volume(windvolume, "");
    }
}
