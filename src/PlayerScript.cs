/*
 * Holds the player's fear, injury, sanity, stamina, progress and view ranges, and clamps them
 * through properties while the public fields stay directly writable. While the game runs unpaused
 * and not lost, FixedUpdate decays injury and fear. While the player is caught it also turns the
 * view toward slender and drains sanity, and it counts down a timeout that raises the hidden level
 * when progress stalls. ProgressChange narrows the ranges, thickens the fog, notifies
 * _onProgressChange and chooses music from progress plus level.
 */
using UnityEngine;

public class PlayerScript : BaseScript
{
    private bool updatedTimes;
    public int scared;
    public float hurt;
    public int progress;
    public int level;
    public int timeshurt;
    public int necessaryprogress = 8;
    /// <summary>
    /// Countdown in FixedUpdate ticks, refilled from toolong; 12000 ticks is 240 seconds at Unity's
    /// default 0.02 s step.
    /// </summary>
    public int toolongtimer = 12000;
    public int toolong = 12000;
    public int entangled;
    public bool cansee = false;
    public bool lost = false;
    public bool caught = false;
    public bool invincible = false;
    public float minrange = 80f;
    public float maxrange = 100f;
    public float sanity = 100f;
    public float Minrange
    {
        set
        {
            minrange = Mathf.Clamp(value, 15f, 100f);
        }
    }
    /// <summary>
    /// The floor is the current minrange, and ProgressChange sets Maxrange first, so maxrange is
    /// floored at the old minrange.
    /// </summary>
    public float Maxrange
    {
        set
        {
            maxrange = Mathf.Clamp(value, minrange, 150f);
        }
    }
    public int Scared
    {
        get
        {
            return scared;
        }
        set
        {
            scared = Mathf.Clamp(value, 0, 15000);
        }
    }
    public float Hurt
    {
        get
        {
            return hurt;
        }

        set
        {
            hurt = Mathf.Clamp(value, 0f, 100f);
        }
    }
    public float Sanity
    {
        get
        {
            return sanity;
        }
        set
        {
            sanity = Mathf.Clamp(value, 0f, 100f);
        }
    }
    public float stamina = 100f;
    public float maxstam = 100f;

    public float Stamina
    {
        get
        {
            return stamina;
        }
        set
        {
            stamina = Mathf.Clamp(value, 0f, maxstam);
        }
    }
    public float Maxstam
    {
        get
        {
            return maxstam;
        }
        set
        {
            maxstam = Mathf.Clamp(value, 45f, 100f);
        }
    }

    // Use this for initialization
    void Start()
    {
        toolongtimer = toolong;
        // Start-up ranges, kept as the fixed step sizes that ProgressChange subtracts.
        maxRangeCache = maxrange;
        minRangeCache = minrange;
    }

    void FixedUpdate()
    {
        if (Game.values == null) return;

        if (!controls.isPaused() && !lost && startgame.gamestarted)
        {
            // This is float division: with timeshurt 50 the step is 0.02 per tick, so 100 hurt
            // clears in 5000 ticks; at 0 the step is infinite and the clamp drops hurt straight to
            // 0.
            if (Hurt > 0) Hurt -= 1f / timeshurt;

            if (Scared > 0) Scared--;
            if (caught && !lost)
            {
                if (controls.hasControl()) controls.TogglePlayerControls(false);
                // Aims 3 units above slender and eases toward that point each tick; in VR the
                // dummy rig turns instead of the player's parent.
                Vector3 lookTarget = new Vector3(slender.transform.position.x, slender.transform.position.y + 3f, slender.transform.position.z);
                Quaternion playerRot = Quaternion.LookRotation(lookTarget - transform.parent.position);
                if (GameManager.VREnabled()) Game.dummyFPS.transform.rotation = Quaternion.Slerp(Game.dummyFPS.transform.rotation, playerRot, Time.deltaTime * 1.6f);
                else transform.parent.rotation = Quaternion.Slerp(transform.parent.rotation, playerRot, Time.deltaTime * 1.6f);
            }
            // At 0.55 per tick, full sanity runs out after 182 ticks, about 3.6 seconds at the
            // default step.
            if (caught) Sanity -= .55f;
            if (Sanity <= 0f) endgame.PlayerLost(true);

            if (startgame.gamestarted && progress < necessaryprogress && Application.loadedLevel != GameManager.lvl_flashback && Application.loadedLevel != GameManager.lvl_mountains && Application.loadedLevel != GameManager.lvl_intro && Application.loadedLevel != GameManager.lvl_homestead && Application.loadedLevel != GameManager.lvl_charlie)
            {
                toolongtimer--;
                if (toolongtimer <= 0)
                {
                    toolongtimer = toolong;
                    if (slender != null && !slender.enabled && Application.loadedLevel == GameManager.lvl_forest) slender.isEnabled(true);
                    if (chaser != null && !chaser.enabled && progress >= 1 && Application.loadedLevel == GameManager.lvl_facility) chaser.isEnabled(true);
                    // Level is a hidden bump counted with progress, so a stalled player still
                    // advances music and ranges, and this cap keeps their sum below
                    // necessaryprogress.
                    if (progress + level < necessaryprogress)
                        ProgressChange(progress, level + 1);
                }
            }
        }
    }

    public void SpeedBurst() { Scared = 600; if (Stamina < 15f) Stamina += 25f; }

    /// <summary>
    /// 99 marks an argument to leave unchanged, so neither value can be set to 99. The timeout
    /// passes the current progress, which still resets the timer and narrows the ranges.
    /// </summary>
    public void ProgressChange(int pprogress = 99, int plevel = 99)
    {
        if (plevel != 99) level = Mathf.Clamp(plevel, 0, 8);
        if (pprogress != 99)
        {
            progress = pprogress;
            toolongtimer = 15000;
            // With caches of 100 and 80 and a target of 8, each call lowers maxrange by about 8.33
            // and minrange by 10 (floored at 15); fog becomes 0.02 plus 0.01 per progress point,
            // so 0.10 at progress 8.
            Maxrange = maxrange - maxRangeCache / (necessaryprogress * 1.5f);
            Minrange = minrange - minRangeCache / necessaryprogress;
            fog.targetfog = .02f + progress * .01f; 
        }

        if (_onProgressChange != null) _onProgressChange(progress);

        if (slender != null && audioEngine.music1 != null)
        {
            // Sums of 1, 3, 5 and 7 start the matching track if it is silent, and other sums leave
            // the music as it is. All four tracks stop when slender is neither enabled nor
            // pending, or when a chaserv2 exists.
            if ((slender.enabled || slender.willbeEnabled) && Game.chaserv2 == null)
            {
                if (progress + level == 1 && !audioEngine.music1.isPlaying()) audioEngine.music1.Play();
                else if (progress + level == 3 && !audioEngine.music2.isPlaying()) audioEngine.music2.Play();
                else if (progress + level == 5 && !audioEngine.music3.isPlaying()) audioEngine.music3.Play();
                else if (progress + level == 7 && !audioEngine.music4.isPlaying()) audioEngine.music4.Play();
            }
            else
            {
                audioEngine.music1.Stop();
                audioEngine.music2.Stop();
                audioEngine.music3.Stop();
                audioEngine.music4.Stop();
            }
        }
    }

    public delegate void onProgressChangeEvent(int pprogress);
    public onProgressChangeEvent _onProgressChange;

    public float maxRangeCache;
    public float minRangeCache;
}
