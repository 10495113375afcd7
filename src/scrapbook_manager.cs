/*
 * Scrapbook viewer that shows one obtained collectable at a time. Awake loads every collectable
 * prefab and page sound, then keeps only collectables whose save key is nonzero, in their original
 * order. OnEnable spawns the item at index when none is shown. Next and Prev use Remove to slide
 * the current item out toward an arrow, step index, and Create a new copy at the other arrow that
 * slides to the center. The busy flag blocks further paging until the outgoing item's tween calls
 * Gone.
 */
using UnityEngine;

public class scrapbook_manager : MonoBehaviour {

	/// <summary>
	/// Next picks its clip at random from left, and Prev picks from right.
	/// </summary>
	[System.NonSerialized] public Object[] left;
	[System.NonSerialized] public Object[] right;
	[System.NonSerialized] public Object[] disp;

	[System.NonSerialized] public GameObject center;
	/// <summary>
	/// focused is the copy on show; gone holds the copy sliding out until Gone destroys it.
	/// </summary>
	[System.NonSerialized] public GameObject focused;
	[System.NonSerialized] public GameObject gone;
	[System.NonSerialized] public GameObject view;
	[System.NonSerialized] public GameObject info;

	[System.NonSerialized] public AudioSource sound;

	[System.NonSerialized] public GameObject ovrtheatre;
	[System.NonSerialized] public GameObject movietheatre;
	
	private interaction_player_readable item;
	private Object[] collectables;
	/// <summary>
	/// After Awake this keeps the original length with every slot nulled, and Create reads only its
	/// Length as the total.
	/// </summary>
	private Object[] collectablescache;
	private TextMesh infotext;
	private Transform arrowleft;
	private Transform arrowright;

	private int index;
	/// <summary>
	/// Set from Remove until the moveout tween calls Gone; Next and Prev return early while it is
	/// set.
	/// </summary>
	private bool busy;

	// Returns the current index
	public int GetCurrentIndex() { return index; }

	// Get Collectable count
	public int GetCollectableCount() { return collectables.Length - 1; }
	
	// Precompute
	public void Awake () {
		//Get VR theatre
		ovrtheatre = GameObject.Find("OVRTheatre");
		movietheatre = GameObject.Find("MovieTheatre");
		//Precompute
		arrowleft = transform.FindChild("Button - ArrowLeft");
		arrowright = transform.FindChild("Button - ArrowRight");
		view = transform.FindChild("Button - View").gameObject;
		info = transform.FindChild("Info").gameObject;
		center = transform.FindChild("Empty").gameObject;
		infotext = info.GetComponent<TextMesh>();
		sound = GetComponent<AudioSource>();
		//Page sounds
		left = Resources.LoadAll("Sounds/Player/Effects/PageLeft", typeof(AudioClip));
		right = Resources.LoadAll("Sounds/Player/Effects/PageRight", typeof(AudioClip));
		disp = Resources.LoadAll("Sounds/Player/Effects/PageGrab", typeof(AudioClip));
		
		//Collectables
		collectables = Resources.LoadAll("Prefabs/Collectable", typeof(GameObject));
		
		// Starts at the full total and drops by one per missing item, ending as the size of the
		// compacted array.
		int count = collectables.Length;
		//Remove unobtained collectables
		for(int i = 0; i < collectables.Length; i++) {
			// With the debug unlock, every collectable counts as obtained.
			if(DebugScript.unlockscrapbook) { continue; }
			// The save key is the prefab name without any (Clone) suffix; 0 means not obtained, so
			// that slot is nulled.
			if(SaveManager.GetInt(collectables[i].name.Replace("(Clone)", string.Empty)) == 0) {
				count--;
				collectables[i] = null;
			}
		}
		//Move collectables to new array
		collectablescache = collectables;
		// Each new slot takes the first non-null entry left in the cache, which is then nulled, so
		// order is kept; for example, A, null, C becomes [A, C] and leaves a cache of three nulls.
		collectables = new Object[count];
		for(int i = 0; i < collectables.Length; i++) {
			for(int j = 0; j < collectablescache.Length; j++) {
				if(collectablescache[j] != null) {
					collectables[i] = collectablescache[j];
					collectablescache[j] = null;
					break;
				}
			}
		}
	}

	// Enable
	void OnEnable() {
		// With no collectables, the center placeholder is shown and the item UI is hidden.
		if(collectables.Length > 0) {
			info.renderer.enabled = true;
			view.renderer.enabled = true;
			view.transform.GetChild(0).renderer.enabled = true;
			center.renderer.enabled = false;
			// Lowers center by 1.15 on each enable that has items.
			center.transform.position += new Vector3(0f, -1.15f, 0f);
			// An item kept from an earlier enable is reused rather than spawned again.
			if(focused == null) { Create(false, center.transform); }
			Positioned();
		} else {
			center.renderer.enabled = true;
			view.transform.GetChild(0).renderer.enabled = false;
			view.renderer.enabled = false;
			info.renderer.enabled = false;
		}
	}

	// Disable
	void OnDisable() {
		iTween.StopByName("focused");
		// Rotation goes back to identity; Positioned restores the scrapbook rotation on the next
		// enable.
		if(focused != null) { focused.transform.rotation = Quaternion.Euler(Vector3.zero); }
	}
	
	// Gone
	void Gone() { busy = false; Destroy(gone); }

	// Positioned
	void Positioned() {
		// Runs directly from OnEnable and also as the movein tween callback, reapplying the item's
		// scrapbook rotation and recentring its box collider.
		focused.transform.localEulerAngles = item.scrapbookRotation;
		BoxCollider curCol = focused.collider as BoxCollider;
		curCol.center = new Vector3(0f, 0f, 0f);
		curCol.enabled = false;
		curCol.enabled = true;
	}

	// Creates the an item
	bool Create(bool anim, Transform target) {
		// The total is the cache length, meaning all collectable prefabs; for example, index 0
		// with 2 of 5 obtained shows FOUND ITEM 1 OF 5.
		infotext.text = "FOUND ITEM " + (index + 1) + " OF " + collectablescache.Length;
		GameObject createobj = collectables[index] as GameObject;
		// A null entry returns false and leaves focused unchanged.
		if(createobj == null) { return false; }
		item = createobj.GetComponent<interaction_player_readable>();

		//Create spot
		Vector3 spotOffset;
		// The main menu uses its own offset and tweens in local space, while other levels tween in
		// world space.
		if(Application.loadedLevel == GameManager.lvl_mainMenu) { spotOffset = item.scrapbookPositionMenu; }
		else { spotOffset = item.scrapbookPosition; }
		focused = Instantiate(createobj, target.position + spotOffset, Quaternion.Euler(item.scrapbookRotation)) as GameObject;
		if(Application.loadedLevel != GameManager.lvl_mainMenu) { 
			focused.layer = 15;
			// Example: a local scale of 1 plus a scrapbookScale of 0.5 gives 1.5, and times 0.14
			// that is 0.21 on that axis.
			focused.transform.localScale = (focused.transform.localScale + item.scrapbookScale) * 0.14f;
			// ignoretimescale makes this tween run on real time, as the moveout tween in Remove
			// does.
			if(anim) { iTween.MoveTo(focused, iTween.Hash("name", "movein", "x", center.transform.position.x, "islocal", false, "time", 0.2f, "oncomplete", "Positioned", "oncompletetarget", this.gameObject, "ignoretimescale", true)); }
		} else {
			focused.transform.localScale = focused.transform.localScale + item.scrapbookScale;
			if(anim) { iTween.MoveTo(focused, iTween.Hash("name", "movein", "x", center.transform.localPosition.x, "islocal", true, "time", 0.2f, "oncomplete", "Positioned", "oncompletetarget", this.gameObject)); }
		}
		// DestroyImmediate removes the old collider now, so focused.collider below returns the new
		// trigger box, not the old one that a deferred Destroy would leave until the end of the
		// frame.
		DestroyImmediate(focused.collider);
		focused.AddComponent<BoxCollider>();
		focused.collider.isTrigger = true;
		focused.transform.parent = transform;
		focused.renderer.material.SetColor("_Color", new Color(0.2f, 0.2f, 0.2f, 1f));
		
		return true;
	}

	// Removes an item
	void Remove(Transform dir) {
		// Set before the tween so clicks during the 0.2 second slide are ignored.
		busy = true;
		// Stops the current item's slide in, if it is still running.
		iTween.StopByName("movein");
		// gone takes the old copy so Create can reassign focused right afterwards.
		gone = focused;
		gone.collider.enabled = false;
		iTween.MoveTo(gone, iTween.Hash("name", "moveout", "x", dir.localPosition.x, "islocal", true, "time", 0.2f, "oncomplete", "Gone", "oncompletetarget", this.gameObject, "ignoretimescale", true));
	}

	// Moves to the next item
	public void Next() {
		// Stops at the last obtained item, keeping index within 0 to Length-1.
		if(index >= collectables.Length - 1 || busy) { return; }
		// Integer Random.Range excludes its upper bound, so any clip in left can be picked.
		sound.PlayOneShot(left[Random.Range(0, left.Length)] as AudioClip);
		// The old item leaves toward the left arrow while the new one enters from the right arrow.
		Remove(arrowleft);
		index++;
		Create(true, arrowright);
	}
	
	// Moves to the prev item
	public void Prev() {
		if(index <= 0 || busy) { return; }
		sound.PlayOneShot(right[Random.Range(0, right.Length)] as AudioClip);
		// Mirror of Next: out toward the right arrow, in from the left.
		Remove(arrowright);
		index--;
		Create(true, arrowleft);
	}
}
