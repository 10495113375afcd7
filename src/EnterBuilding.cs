/*
 * Switches the scene from the burning outdoors to a dark interior when the player enters this
 * trigger; the trigger disables its own collider, so this happens once. Awake and Start cache the
 * distortion overlay, a static scream clip and the two battery GUI objects. OnTriggerEnter shuts
 * down outdoor sound, effects, light, sky and Game.slender, then hands off to timed callbacks: the
 * door swing ends in SlamDoor, Battery starts an endless blink, DoorKnock may repeat itself, and
 * DisableTerrain hides the terrain one piece per frame.
 */
using UnityEngine;
using System.Collections;

public class EnterBuilding : MonoBehaviour
{
	public GameObject fakeBackground, dust, hinge, fire1, fire2, fire3;
	public GameObject terrain, terrain2, terrain3, backgroundTerrain;
	
	private GameObject[] battery = new GameObject[2];
	
	private camera_effects_tween tween;
	
	private ClipContainer scream;
	
	private GameObject playerViewDistortion;
	
	private void Awake()
	{
		playerViewDistortion = Game.cam.transform.FindChild("PlayerViewDistortion").gameObject;
		playerViewDistortion.renderer.material.SetFloat("alpha", 0.0f);
		
		scream = new ClipContainer(Resources.LoadAll("Sounds/Camera/staticscream"),
								   Game.audioEngine.Sanity, 1, new Vector2(0, 0), true, false, false, 128);
	}
	
	private void Start()
	{
		battery[0] = Game.guicam.transform.FindChild("GUI_Bat").gameObject;
		battery[1] = Game.guicam.transform.FindChild("GUI_BatLife").gameObject;
		tween = GetComponent<camera_effects_tween>();
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == Game.player)
		{
			// Every audio source is stopped before the scream is assigned to san3 and played, so
			// the new sound is not caught by this loop.
			foreach (AudioSource s in (AudioSource[])FindObjectsOfType(typeof(AudioSource)))
			{
				s.Stop();
			}
			
			foreach (AnimatedTextureUV u in (AnimatedTextureUV[])FindObjectsOfType(typeof(AnimatedTextureUV)))
			{
				u.gameObject.SetActive(false);
			}
			
			playerViewDistortion.SetActive(false);
			
			// The check keeps this step from failing when the player has no PlayWithTime, for
			// example when the CollapseRocks sequence did not run.
			if (Game.player.GetComponent<PlayWithTime>() != null)
			{
				Game.player.GetComponent<PlayWithTime>().Destroy();
			}
			
			Game.audioEngine.san3.Stop();
			Game.audioEngine.san3 = scream;
			Game.audioEngine.san3.Play(0);
			
			dust.SetActive(false);
			
			ObjectiveManager.SetObjective(ObjectiveManager.objectives.FINDKATESHORT, false);
			
			fakeBackground.SetActive(false);
			
			fire1.SetActive(false);
			fire2.SetActive(false);
			fire3.SetActive(false);
			
			tween.twoWay = false;
			tween.currentDistance = -1;
			
			Game.sun.light.enabled = false;
			
			collider.enabled = false;
			
			Game.slender.isEnabled(false);
			Game.slender.TentacleFullCleanup();
			
			Game.ambiance.fire = false;
			Game.ambiance.ToggleOutside(false);
			
			SkyboxMesh skyboxmesh = (SkyboxMesh)FindObjectOfType(typeof(SkyboxMesh));
			if (skyboxmesh != null) skyboxmesh.SetTint(Color.black);
			if (RenderSettings.skybox != null) RenderSettings.skybox = null;
			
			Game.flashlight.IsWorthWhile(true);
			
			if (!Game.flashlight.isOn())
				Game.flashlight.ToggleFlashlight();
			
			iTween.RotateTo(hinge, iTween.Hash("y", -258, "islocal", true,
											   "time", 0.5f,
											   "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "SlamDoor", "oncompletetarget", gameObject));
			
			// Random.Range with int arguments excludes the maximum, so the battery failure comes
			// after 3, 4, 5 or 6 whole seconds.
			Invoke("Battery", Random.Range(3, 7));
			
			if (Random.value > 0.5f) Invoke("DoorKnock", Random.Range(3, 7));
			
			StartCoroutine(DisableTerrain());
		}
	}
	
	private void SlamDoor()
	{
		Game.audioEngine.doorSlam.Play(1, hinge, string.Empty, 500, false);
		Game.audioEngine.jarringknock.Play(1, hinge, string.Empty, 500, false);
	}
	
	private void DoorKnock()
	{
		Game.audioEngine.jarringknock.Play(1, hinge, string.Empty, 500, false);
		// Each knock schedules another one 2 to 4 whole seconds later with a 50% chance, so the
		// chain stops at the first failed roll; a started chain averages two knocks in total.
		if (Random.value > 0.5f) Invoke("DoorKnock", Random.Range(2, 5));
	}
	
	private void Battery()
	{
		battery[1].SetActive(false);
		StartCoroutine(BlinkBattery(false));
	}
	
	/// <summary>
	/// Never ends on its own: starting from false, it hides GUI_Bat and then flips its visibility
	/// every half second.
	/// </summary>
	private IEnumerator BlinkBattery(bool toggle)
	{
		while (true)
		{
			battery[0].SetActive(toggle);
			toggle = !toggle;
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	private IEnumerator DisableTerrain()
	{
		// The terrains are deactivated one frame apart, and the null checks let any of the four
		// fields be left unassigned.
		yield return null;
		if (terrain != null) terrain.SetActive(false);
		
		yield return null;
		if (terrain2 != null) terrain2.SetActive(false);
		
		yield return null;
		if (terrain3 != null) terrain3.SetActive(false);
		
		yield return null;
		if (backgroundTerrain != null) backgroundTerrain.SetActive(false);
	}
}
