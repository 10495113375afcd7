/*
 * Sits on each piece of a falling tree. The first piece to hit anything plays the collapse sound
 * and sets fire at every sibling marker named Fire Small, Fire Medium or Fire Large. Each fire is
 * a copy of the matching emitter's sprite when it has one; otherwise it is a new emission point on
 * that emitter's effect.
 */
using UnityEngine;

public class TreeHitGround : MonoBehaviour
{
    /// <summary>
    /// Set only on the piece that fired; the others stay false, and AnyPieceCollided stops them.
    /// </summary>
    public bool collided;
    
    private FirePoints lgfire;
    private FirePoints mdfire;
    private FirePoints smfire;

    // Use this for initialization
    void Start()
    {
        // The three emitters must exist under these names, or Start throws.
        lgfire = GameObject.Find("Fire Emitter Large").GetComponent<FirePoints>();
        mdfire = GameObject.Find("Fire Emitter Medium").GetComponent<FirePoints>();
        smfire = GameObject.Find("Fire Emitter Small").GetComponent<FirePoints>();
    }

    void OnCollisionEnter()
    {
        if (!collided && !AnyPieceCollided())
        {
            collided = true;
            Game.audioEngine.treecollapse.Play(1f, gameObject);
            foreach (Transform t in transform.parent)
            {
                if (t.name == "Fire Small")
                {
                    if (smfire.SpriteFire != null)
                    {
                        GameObject g = Instantiate(smfire.SpriteFire, t.position, Quaternion.identity) as GameObject;
                        // extents.y is half the rendered height, so this lifts a sprite centred on
                        // its pivot until its base rests on the marker.
                        g.transform.position += new Vector3(0f, g.renderer.bounds.extents.y, 0f);
                        g.SetActive(true);
                    }
                    else smfire.effectBehaviour.AddEmissionPoint(t.position, 10f);
                }
                else if (t.name == "Fire Medium")
                {
                    if (mdfire.SpriteFire != null)
                    {
                        GameObject g = Instantiate(mdfire.SpriteFire, t.position, Quaternion.identity) as GameObject;
                        g.transform.position += new Vector3(0f, g.renderer.bounds.extents.y, 0f);
                        g.SetActive(true);
                    }
                    else mdfire.effectBehaviour.AddEmissionPoint(t.position, 10f);
                }
                else if (t.name == "Fire Large") {
                    if (lgfire.SpriteFire != null) {
                        GameObject g = Instantiate(lgfire.SpriteFire, t.position, Quaternion.identity) as GameObject;
                        g.transform.position += new Vector3(0f, g.renderer.bounds.extents.y, 0f);
                        g.SetActive(true);
                    }
                    else lgfire.effectBehaviour.AddEmissionPoint(t.position, 10f);
                }
            }
        }
    }

    private bool AnyPieceCollided()
    {
        // Walks every child of the parent, this piece included, and skips any without this
        // component.
        foreach (Transform t in transform.parent)
        {
            TreeHitGround g = t.gameObject.GetComponent<TreeHitGround>();
            if (g == null) continue;
            if (g.collided) return true;
        }
        return false;
    }
}
