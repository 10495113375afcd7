/*
 * Scrapbook arrow tab that pages the parent scrapbook_manager: direction true calls Prev, false
 * calls Next.
 */
using UnityEngine;

public class scrapbook_arrow : tab_base {

	public bool direction; //true = left
	public scrapbook_manager scrapbook;
	
	// Reassign
	new void Awake() {
		// This Awake hides tab_base's, so the base one is called explicitly first, before the
		// hover and revert textures and the manager are set.
		base.Awake();
		hoverer = Resources.Load("Textures/Menu/arrowover", typeof(Texture)) as Texture;
		reverted = renderer.material.GetTexture("_MainTex");
		scrapbook = transform.parent.GetComponent<scrapbook_manager>();
	}
	
	// Unity Start
	void Start() { mouseexittex = (Texture2D)renderer.material.mainTexture; }

	// OnMouseDown
	public override void OnMouseDown()
		{ if(direction) { scrapbook.Prev(); } else { scrapbook.Next(); } }
}
