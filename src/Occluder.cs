/*
 * Lowers the volume of one playing audio channel while a ray from the player to its source is
 * blocked, and raises it again when the line is clear. A test repeated every half second decides
 * whether the source is occluded, and FixedUpdate steps the volume toward the matching target.
 * occludeChannel and occludeBus are never assigned here and must be set from outside.
 */
using System;
using UnityEngine;

public class Occluder : MonoBehaviour
{
    [NonSerialized]
    public AudioChannel occludeChannel;
    [NonSerialized]
    public AudioBus occludeBus;

    private float dampening;

    private Vector3 audioPosition;

    private Vector3 playerposition;

    private bool occlude;

    [NonSerialized]
    public float walldampening;

    [NonSerialized]
    public float floordampening;

    [NonSerialized]
    public float dampeningRate;

    [NonSerialized]
    public float filteringRate;

    [NonSerialized]
    public float wallfiltering;

    [NonSerialized]
    public float floorfiltering;

    public Occluder()
    {
        this.walldampening = 0.5f;
        this.floordampening = 0.15f;
        this.dampeningRate = 0.05f;
        this.filteringRate = 5f;
        this.wallfiltering = 0.02f;
        this.floorfiltering = 0.06f;
    }

    public void Initialize()
    {
        // The first test runs at once, then every 0.5 s.
        base.InvokeRepeating("OcclusionTest", 0f, 0.5f);
    }

    private void OcclusionTest()
    {
        // A missing channel cancels the repeating test and removes this component.
        if (this.occludeChannel == null)
        {
            base.CancelInvoke();
            UnityEngine.Object.Destroy(this);
            return;
        }
        if (!this.occludeChannel.audioSource.isPlaying)
        {
            return;
        }
        // Adds a sphere collider when the source has none, so its bounds give a center to aim at.
        if (this.occludeChannel.audioSource.collider == null)
        {
            this.occludeChannel.audioSource.gameObject.AddComponent<SphereCollider>();
        }
        this.audioPosition = this.occludeChannel.audioSource.collider.bounds.center;
        this.playerposition = Game.player.transform.position;
        RaycastHit raycastHit = new RaycastHit();
        if (Physics.Raycast(this.playerposition, (this.audioPosition - this.playerposition).normalized, out raycastHit, 150f))
        {
            // Any first hit other than this object counts as blocked. A ray that hits nothing
            // within 150 units leaves the last result in place.
            if (raycastHit.collider.gameObject != base.gameObject)
            {
                this.occlude = true;
            }
            else
            {
                this.occlude = false;
            }
        }
    }

    private void FixedUpdate()
    {
        // When the player is above the occluder's position, the floor factor is used; otherwise
        // the wall factor is used.
        if (Game.player.transform.position.y > base.transform.position.y)
        {
            this.dampening = this.floordampening;
        }
        else
        {
            this.dampening = this.walldampening;
        }
        if (this.occlude)
        {
            // Volume moves one dampeningRate step per fixed update. With target 1, bus 1 and wall
            // factor 0.5, it falls from 1 to about 0.5 in ten steps.
            if (this.occludeChannel.audioSource.volume > this.occludeChannel.targetVolume * this.occludeBus.busVolume * this.dampening)
            {
                this.occludeChannel.setChannelVolume(this.occludeChannel.audioSource.volume - this.dampeningRate);
            }
        }
        else if (this.occludeChannel.audioSource.volume < this.occludeChannel.targetVolume * this.occludeBus.busVolume)
        {
            this.occludeChannel.setChannelVolume(this.occludeChannel.audioSource.volume + this.dampeningRate);
        }
    }
}
