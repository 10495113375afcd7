/*
 * Builds the sound containers for the mountain level when the component wakes. Each container is
 * made from all the assets found in one Resources folder and is tied to one of the base engine's
 * channels, such as Player, Music, NonPlayer or Lights. Nothing here plays a sound.
 */
using UnityEngine;

public class MountainAudio : AudioEngine
{
    private void Awake()
    {
        // Unity calls only this class's Awake, so the base class's setup runs only through this
        // explicit call. It comes first because the channel fields passed below, such as Player
        // and Music, are read straight after it.
        base.Awake();
        // Resources.LoadAll returns every asset under the given path inside a Resources folder. It
        // does not fail on a wrong path; it just returns an empty array.
        this.camfoley = new ClipContainer(Resources.LoadAll("Sounds/Camera/Foley/Movement"), this.Player, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.earthQuake = new ClipContainer(Resources.LoadAll("Sounds/World/EarthQuake"), this.WorldInteractions, 1, new Vector2(0f, 0f), false, false, false, 128, false);
        // ambientfire and the four sm_final music containers are the only ones built with both of
        // the first two flags set. girlCry, creaking and charliebreathing set only the first.
        this.ambientfire = new ClipContainer(Resources.LoadAll("Sounds/Ambiance/Mountains/fire"), this.Ambiance, 1, new Vector2(0f, 0f), true, true, false, 128, false);
        this.doorSlam = new ClipContainer(Resources.LoadAll("Sounds/World/Door/Slam"), this.Lights, 1, new Vector2(0f, 0f), false, false, false, 128, false);
        // jarringknock and end pass 2 for the integer after the channel, where most containers
        // pass 1. The door handle, squeak and closed sets pass 5, the tile footsteps pass 3, and
        // clothing foley and bodydrag pass 2.
        this.jarringknock = new ClipContainer(Resources.LoadAll("Sounds/World/Jarring/Knock"), this.Lights, 2, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.death = new ClipContainer(Resources.LoadAll("Sounds/Foley/Death"), this.Player, 1, new Vector2(0f, 0f), false, false, false, 128, false);
        this.treecollapse = new ClipContainer(Resources.LoadAll("Sounds/World/Treefall"), this.Player, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.fireEffect = new ClipContainer(Resources.LoadAll("Sounds/Camera/OnFire"), this.Player, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.randomfiresound = new ClipContainer(Resources.LoadAll("Sounds/Ambiance/Mountains/firesounds"), this.Lights, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.end = new ClipContainer(Resources.LoadAll("Sounds/Scenes/Final"), this.Lights, 2, new Vector2(0f, 0f), false, false, false, 128, false);
        // The three door-interaction sets share the WorldInteractions channel with earthQuake,
        // while doorSlam and doorSlamOpen go through Lights.
        this.doorHandle = new ClipContainer(Resources.LoadAll("Sounds/World/Door/Handle"), this.WorldInteractions, 5, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.doorSqueak = new ClipContainer(Resources.LoadAll("Sounds/World/Door/Squeak"), this.WorldInteractions, 5, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.doorClosed = new ClipContainer(Resources.LoadAll("Sounds/World/Door/Closed"), this.WorldInteractions, 5, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.doorSlamOpen = new ClipContainer(Resources.LoadAll("Sounds/World/Jarring/DoorSlamOpen"), this.Lights, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.charlierun = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Charlie/Charlierun"), this.Lights, 1, new Vector2(0f, 0f), false, false, false, 128, false);
        // whatisthis and corrupted go to the Stingers channel. withinsight comes from the same
        // Music/Game folder but goes to Music, and it is built without the flags the sm_final
        // containers set.
        this.whatisthis = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/WhatisThis"), this.Stingers, 1, new Vector2(0f, 0f), false, false, false, 128, false);
        this.music1 = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/sm_final1"), this.Music, 1, new Vector2(0f, 0f), true, true, false, 128, false);
        this.music2 = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/sm_final2"), this.Music, 1, new Vector2(0f, 0f), true, true, false, 128, false);
        this.music3 = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/sm_final3"), this.Music, 1, new Vector2(0f, 0f), true, true, false, 128, false);
        this.music4 = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/sm_final4"), this.Music, 1, new Vector2(0f, 0f), true, true, false, 128, false);
        this.corrupted = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/corrupted"), this.Stingers, 1, new Vector2(0f, 0f), false, false, false, 128, false);
        this.withinsight = new ClipContainer(Resources.LoadAll("Sounds/Music/Game/withinsight"), this.Music, 1, new Vector2(0f, 0f), false, false, false, 128, false);
        // The chaser sounds, the tile footsteps and the clothing foley share the NonPlayer
        // channel.
        this.chaserscream = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Chaser/Scream"), this.NonPlayer, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.chaserbreath = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Chaser/Breathing"), this.NonPlayer, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.chaserpunch = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Chaser/Punch"), this.NonPlayer, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.chasercaught = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Chaser/Caught"), this.NonPlayer, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        // This is the only container with an uneven range, -0.2 to 0.15; the others use -0.1 to
        // 0.1 or zero.
        this.npfootstepsRunTile = new ClipContainer(Resources.LoadAll("Sounds/Foley/Footsteps/Tile/Run"), this.NonPlayer, 3, new Vector2(-0.2f, 0.15f), false, false, false, 128, false);
        this.npproceduralFoley = new ClipContainer(Resources.LoadAll("Sounds/Foley/Clothing"), this.NonPlayer, 2, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.wrestle = new ClipContainer(Resources.LoadAll("Sounds/Foley/Wrestle"), this.FoleySystem, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.girlCry = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Girl/cry"), this.Lights, 1, new Vector2(0f, 0f), true, false, false, 128, false);
        this.girlScream = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Girl/weirdscream"), this.Player, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.creaking = new ClipContainer(Resources.LoadAll("Sounds/World/House/creaking"), this.Player, 1, new Vector2(0f, 0f), true, false, false, 128, false);
        this.dropcam = new ClipContainer(Resources.LoadAll("Sounds/Camera/popandrop"), this.FoleySystem, 1, new Vector2(0f, 0f), false, false, false, 128, false);
        // bodydrag and charliebreathing are the only two containers on the POIs channel.
        this.bodydrag = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Girl/drag"), this.POIs, 2, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.charliebreathing = new ClipContainer(Resources.LoadAll("Sounds/NonPlayer/Charlie/CharlieBreathe"), this.POIs, 1, new Vector2(0f, 0f), true, false, false, 128, false);
        this.cameraon = new ClipContainer(Resources.LoadAll("Sounds/Camera/on"), this.Player, 1, new Vector2(-0.1f, 0.1f), false, false, false, 128, false);
        this.gasp = new ClipContainer(Resources.LoadAll("Sounds/Player/gasp"), this.Player, 1, new Vector2(0f, 0f), false, false, false, 128, false);
    }
}
