/*
 * Applies the saved graphics settings, read through SaveManager by key, to the running scene. It
 * covers quality settings, the Sunshine shadow component, terrains with their trees and detail,
 * and camera effects. Each public method handles one setting and can be called again after that
 * setting changes. The static fields keep the objects an earlier call spawned, hid or replaced, so
 * a later call can skip, undo or restore them. TerrainDetail() walks every non-background terrain
 * and calls the tree and per-terrain detail methods, which pick their values by the loaded level.
 * Shadows() and LightFX() can both write the Sunshine scatter flag, so whichever runs last decides
 * it.
 */
using UnityEngine;

public static class GraphicsOptions {
	//retain for terrain swapping real quick
	private static GameObject BGTerrain;
	/// <summary>
	/// Scene objects hidden while the large background terrain is shown; they are reactivated when
	/// it is destroyed.
	/// </summary>
	private static GameObject pano;
	private static GameObject bgLow;
	/// <summary>
	/// Terrain data in place before a high-detail swap; TerrainDetail(terrain) puts it back on
	/// 'Terrain_Base' when the setting is 2.
	/// </summary>
	private static TerrainData terrainDataCache = null;

	/// <summary>
	/// The scene's own 'Detail Layer', hidden while detailLayerGood, the prefab copy, replaces it.
	/// </summary>
	private static GameObject detailLayer;
	private static GameObject detailLayerGood;
	
	/// <summary>
	/// Shadow prefab parented to the player, kept so that it is spawned only once.
	/// </summary>
	private static GameObject playerShadow;

	/// <summary>
	/// The VSync value is written straight to vSyncCount. Values 0 (off) and 1 (every blank) cap
	/// the frame rate at 60, and any other value, such as 2, caps it at 30.
	/// </summary>
	public static void Vsync() {
		QualitySettings.vSyncCount = SaveManager.GetInt("VSync");
		if(SaveManager.GetInt("VSync") == 0 || SaveManager.GetInt("VSync") == 1) {
			Application.targetFrameRate = 60;
		} else {
			Application.targetFrameRate = 30;
		}
	}

	/// <summary>
	/// Turns on soft sun shadows and sets up a 'Sunshine' object's component from ShadowQuality.
	/// Value 0 uses a medium lightmap, a PCF 4x4 filter and desktop shaders. Value 1 uses a low
	/// lightmap and mobile shaders. Value 2 uses a low lightmap updated only after 10 units of
	/// movement and removes the player shadow. Only 0 and 1 spawn the player shadow.
	/// GameManager.shadows ends false only for 2; it stays true for other values and when no
	/// Sunshine is found.
	/// </summary>
	public static void Shadows() {
		GameManager.shadows = true;
		Game.sun.shadows = LightShadows.Soft;
		
		GameObject sunshine = GameObject.Find("Sunshine");
		Sunshine sunshineScript = null;
		if(sunshine != null) {
			sunshineScript = sunshine.GetComponent<Sunshine>();
		}
		
		if(sunshineScript != null) {
			sunshineScript.ScatterEnabled = false;
			sunshineScript.TerrainLODTweak = 0.855f;
			switch(SaveManager.GetInt("ShadowQuality")) {
				case 0:
					CreatePlayerShadow();
					sunshineScript.LightmapResolution = SunshineLightResolutions.MediumResolution;
					sunshineScript.ShadowFilter = SunshineShadowFilters.PCF4x4;
					sunshineScript.UpdateInterval = SunshineUpdateInterval.EveryFrame;
					sunshineScript.ShaderSet = SunshineShaderSets.DesktopShaders;
					break;
				case 1:
					CreatePlayerShadow();
					sunshineScript.LightmapResolution = SunshineLightResolutions.LowResolution;
					sunshineScript.UpdateInterval = SunshineUpdateInterval.EveryFrame;
					sunshineScript.ShaderSet = SunshineShaderSets.MobileShaders;
					break;
				case 2:
					DestroyPlayerShadow();
					sunshineScript.LightmapResolution = SunshineLightResolutions.LowResolution;
					sunshineScript.UpdateInterval = SunshineUpdateInterval.AfterXMovement;
					sunshineScript.ShaderSet = SunshineShaderSets.MobileShaders;
					sunshineScript.UpdateIntervalMovement = 10f;
					// ShadowLights reads this flag and then stops giving nearby lights soft
					// shadows.
					GameManager.shadows = false;
					break;
			}
		}
	}
	
	/// <summary>
	/// Applies tree and detail settings to every terrain whose name does not contain 'Background'.
	/// Terrains named with 'Wooden' get basemap distance 0, so they use the base map at any
	/// distance; the others get 200. Each one gets full heightmap LOD, pixel error 20 and no shadow
	/// casting.
	/// </summary>
	public static void TerrainDetail() {
		foreach(Terrain terrain in Object.FindObjectsOfType(typeof(Terrain))) {
			if(terrain.name.IndexOf("Background") != -1) {
				continue;
			}
			
			terrain.basemapDistance = 200f;
			if(terrain.name.IndexOf("Wooden") != -1) {
				terrain.basemapDistance = 0f;
			}
			
			terrain.heightmapMaximumLOD = 0;
			terrain.heightmapPixelError = 20;
			terrain.castShadows = false;
			
			// TreeDetail 1 picks the high tree table, and any other value picks the low one.
			if(SaveManager.GetInt("TreeDetail") == 1) {
				TreeDetailHigh(terrain);
			} else {
				TreeDetailLow(terrain);
			}
			TerrainDetail(terrain);
			
			// Planar reflections under each terrain are disabled whatever the settings.
			foreach(PlanarReflection reflection in terrain.GetComponentsInChildren<PlanarReflection>())
				reflection.enabled = false;
				
			GameManager.detailDensity = terrain.detailObjectDensity;
			// Prototypes are refreshed and the terrain flushed so that the changed tree and detail
			// values take effect.
			terrain.terrainData.RefreshPrototypes();
			terrain.Flush();
		}
	}

	/// <summary>
	/// Sets tree drawing per loaded level for the high setting. Most levels draw 80 full-detail
	/// trees. Forest2 sets only distance 250 and a count of 60. Facility leaves treeDistance as it
	/// was. Levels without a case get distance 750 with billboards from 200.
	/// </summary>
	public static void TreeDetailHigh(Terrain terrain) {
		switch(Application.loadedLevel) {
			case GameManager.lvl_forest:
				terrain.treeCrossFadeLength = 50;
				terrain.treeBillboardDistance = 60;
				terrain.treeDistance = 250;
				terrain.treeMaximumFullLODCount = 80;
				break;
			case GameManager.lvl_forest2:
				terrain.treeDistance = 250;
				terrain.treeMaximumFullLODCount = 60;
				break;
			case GameManager.lvl_flashback:
				terrain.treeMaximumFullLODCount = 80;
				terrain.treeCrossFadeLength = 50f; 
				terrain.treeBillboardDistance = 60;
				terrain.treeDistance = 450;
				break;
			case GameManager.lvl_facility:
				terrain.treeMaximumFullLODCount = 80;
				terrain.treeCrossFadeLength = 50; 
				terrain.treeBillboardDistance = 60;
				break;
			case GameManager.lvl_mountains:
				terrain.treeMaximumFullLODCount = 80;
				terrain.treeCrossFadeLength = 50; 
				terrain.treeBillboardDistance = 60;
				terrain.treeDistance = 250;
				break;
			case GameManager.lvl_intro:
				terrain.treeMaximumFullLODCount = 80;
				terrain.treeCrossFadeLength = 20; 
				terrain.treeBillboardDistance = 80;
				terrain.treeDistance = 350;
				break;
			case GameManager.lvl_kate:
				terrain.treeMaximumFullLODCount = 80;
				terrain.treeCrossFadeLength = 20; 
				terrain.treeBillboardDistance = 80;
				terrain.treeDistance = 500f;
				break;
			case GameManager.lvl_charlie:
				terrain.treeMaximumFullLODCount = 80;
				terrain.treeCrossFadeLength = 20; 
				terrain.treeBillboardDistance = 80;
				terrain.treeDistance = 450;
				break;	
			case GameManager.lvl_homestead:
				terrain.treeMaximumFullLODCount = 80;
				terrain.treeCrossFadeLength = 50f;
				terrain.treeBillboardDistance = 200;
				terrain.treeDistance = 750;
				break;
			default:
				terrain.treeMaximumFullLODCount = 80;
				terrain.treeCrossFadeLength = 50; 
				terrain.treeBillboardDistance = 200;
				terrain.treeDistance = 750;
				break;	
		}
	}
	
	/// <summary>
	/// Low-setting counterpart of TreeDetailHigh with the same level cases. It mostly lowers the
	/// full-detail tree count to 50 (20 for lvl_kate), and in forest and mountains it starts
	/// billboards at 5. Forest also drops treeDistance from 250 to 150, and intro drops it from 350
	/// to 250.
	/// </summary>
	public static void TreeDetailLow(Terrain terrain) {
		switch(Application.loadedLevel) {
			case GameManager.lvl_forest:
				terrain.treeCrossFadeLength = 50;
				terrain.treeBillboardDistance = 5;
				terrain.treeDistance = 150;
				terrain.treeMaximumFullLODCount = 50;
				break;
			case GameManager.lvl_forest2:
				terrain.treeDistance = 250;
				terrain.treeMaximumFullLODCount = 50;
				break;
			case GameManager.lvl_flashback:
				terrain.treeMaximumFullLODCount = 50;
				terrain.treeCrossFadeLength = 50f; 
				terrain.treeBillboardDistance = 60;
				terrain.treeDistance = 450;
				break;
			case GameManager.lvl_facility:
				terrain.treeMaximumFullLODCount = 50;
				terrain.treeCrossFadeLength = 50; 
				terrain.treeBillboardDistance = 60;
				break;
			case GameManager.lvl_mountains:
				terrain.treeMaximumFullLODCount = 50;
				terrain.treeCrossFadeLength = 50; 
				terrain.treeBillboardDistance = 5;
				terrain.treeDistance = 250;
				break;
			case GameManager.lvl_intro:
				terrain.treeMaximumFullLODCount = 50;
				terrain.treeCrossFadeLength = 20; 
				terrain.treeBillboardDistance = 60;
				terrain.treeDistance = 250;
				break;
			case GameManager.lvl_kate:
				terrain.treeMaximumFullLODCount = 20;
				terrain.treeCrossFadeLength = 20; 
				terrain.treeBillboardDistance = 60;
				terrain.treeDistance = 500;
				break;
			case GameManager.lvl_charlie:
				terrain.treeMaximumFullLODCount = 50;
				terrain.treeCrossFadeLength = 20; 
				terrain.treeBillboardDistance = 60;
				terrain.treeDistance = 450;
				break;	
			case GameManager.lvl_homestead:
				terrain.treeMaximumFullLODCount = 50;
				terrain.treeCrossFadeLength = 50f;
				terrain.treeBillboardDistance = 200;
				terrain.treeDistance = 750;
				break;
			default:
				terrain.treeMaximumFullLODCount = 50;
				terrain.treeCrossFadeLength = 50; 
				terrain.treeBillboardDistance = 200;
				terrain.treeDistance = 750;
				break;	
		}
	}		

	/// <summary>
	/// Handles the TerrainDetail setting for one terrain in two steps. First it swaps terrain data
	/// or background objects by level: settings 0 and 1 apply the high-detail swaps and 2 undoes
	/// them. Then it sets detail object density and distance. GameManager.detailDensity ends
	/// holding this terrain's density.
	/// </summary>
	public static void TerrainDetail(Terrain terrain) {
		if(SaveManager.GetInt("TerrainDetail") < 2) { 
			switch(Application.loadedLevel) {
				case GameManager.lvl_forest:
					// The original data is cached before it is replaced (not when it is already
					// replaced), so that setting 2 can put it back.
					if(terrain.terrainData != Resources.Load("Terrain/Terrain_02_Forest_Walkable_High", typeof(TerrainData)))
						terrainDataCache = terrain.terrainData;
					terrain.terrainData = Resources.Load("Terrain/Terrain_02_Forest_Walkable_High", typeof(TerrainData)) as TerrainData;
					break;
				// In homestead only the terrain named 'Terrain_Base' is swapped; other terrains
				// keep their data.
				case GameManager.lvl_homestead:
					if(terrain.name == "Terrain_Base") {
						if(terrain.terrainData != Resources.Load("Terrain/New Terrain 8 High", typeof(TerrainData)))
							terrainDataCache = terrain.terrainData;
						terrain.terrainData = Resources.Load("Terrain/New Terrain 8 High", typeof(TerrainData)) as TerrainData;
					}
					break;
				case GameManager.lvl_flashback:
					// The large background is spawned only while BGTerrain is not alive, so
					// repeated calls for several terrains or repeated setting changes do not stack
					// copies.
					if(BGTerrain != null) {
						break;
					}
					// The prefab is placed at (-400, -300, 0). 'Pano' and the low background must
					// exist and be active, because GameObject.Find skips inactive objects and
					// SetActive on a null result throws.
					BGTerrain = Object.Instantiate(Resources.Load("Terrain/Terrain_04_Flashback_Background Terrain Large", typeof(GameObject)), new Vector3(-400, -300, 0), Quaternion.identity) as GameObject;
					pano = GameObject.Find("Pano");
					pano.SetActive(false);
					bgLow = GameObject.Find("Flashback Background Low");
					bgLow.SetActive(false);
					break;
				// Same swap as the flashback level, but it hides the mountain scene's low
				// background object.
				case GameManager.lvl_mountains:
					if(BGTerrain != null) {
						break;
					}
					BGTerrain = Object.Instantiate(Resources.Load("Terrain/Terrain_04_Flashback_Background Terrain Large", typeof(GameObject)), new Vector3(-400, -300, 0), Quaternion.identity) as GameObject;
					pano = GameObject.Find("Pano");
					pano.SetActive(false);
					bgLow = GameObject.Find("Mountain Background Low");
					bgLow.SetActive(false);
					break;
				// Levels without a swap drop the cached references, so a later setting of 2 has
				// nothing to restore there.
				default:
					terrainDataCache = null;
					BGTerrain = null;
					pano = null;
					break;
			}
			
		} else {
			// Setting 2 first removes a spawned background and shows the hidden objects again.
			// Only when no background was spawned does it put back the cached data, and only on
			// 'Terrain_Base'.
			if(BGTerrain != null) {
				pano.SetActive(true);
				bgLow.SetActive(true);
				Object.Destroy(BGTerrain);
			} else if(terrainDataCache != null && terrain.name == "Terrain_Base") {
				terrain.terrainData = terrainDataCache;
			}
			
		}
		// Value 0 adds the detail layer with density 0.5. Value 1 uses density 0.3 and leaves the
		// layer as it is. Values 0 and 1 both clear the fire sprites and draw detail to 100. Value
		// 2 removes the layer.
		switch(SaveManager.GetInt("TerrainDetail")) {
			case 0:
				SpawnDetailLayer();
				SpawnParticleFire();
				terrain.detailObjectDensity = 0.5f;
				terrain.detailObjectDistance = 100;
				break;
			case 1:
				SpawnParticleFire();
				terrain.detailObjectDensity = 0.3f;
				terrain.detailObjectDistance = 100;
				break;
			case 2:
				DestroyDetailLayer();
				// At setting 2 detail objects are turned off, except in forest and homestead,
				// which keep a sparse 1% density drawn to 150.
				if(Application.loadedLevel != GameManager.lvl_forest && Application.loadedLevel != GameManager.lvl_homestead) {
					terrain.detailObjectDensity = 0f;
				} else {
					terrain.detailObjectDensity = 0.01f;
					terrain.detailObjectDistance = 150f;
				}
				break;
		}
		GameManager.detailDensity = terrain.detailObjectDensity;
	}

	/// <summary>
	/// TextureQuality 1 loads full-size textures. Any other value sets masterTextureLimit 1, which
	/// drops the top mip level, so textures use half their width and height.
	/// </summary>
	public static void Textures() {
		if(SaveManager.GetInt("TextureQuality") == 1) {
			QualitySettings.masterTextureLimit = 0;
		} else {
			QualitySettings.masterTextureLimit = 1;
		}
	}
	
	/// <summary>
	/// Aniso 1 forces anisotropic filtering on all textures, and any other value turns it off
	/// everywhere.
	/// </summary>
	public static void Aniso() {
		if(SaveManager.GetInt("Aniso") == 1) {
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
		} else {
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
		}
	}
	
	/// <summary>
	/// The Bloom setting drives the camera's GlowEffect and the camera's SunShafts. Only when the
	/// camera has no SunShafts does it drive the Sunshine scatter flag.
	/// </summary>
	public static void LightFX() {		
		EnableGlowEffect();
		
		GameObject sunshine = GameObject.Find("Sunshine");
		Sunshine sunshineScript = null;
		if(sunshine != null) {
			sunshineScript = sunshine.GetComponent<Sunshine>();
		}
		
		
		SunShafts bloom = Game.cam.GetComponent<SunShafts>();
		if(bloom != null) {
			bloom.enabled = Game.IntToBool(SaveManager.GetInt("Bloom"));
		} else if(sunshineScript != null) {
			sunshineScript.ScatterEnabled = Game.IntToBool(SaveManager.GetInt("Bloom"));
		}
	}
	
	/// <summary>
	/// The vignette is tied to the 'DOF' save key, and each call resets its intensity to 5.
	/// </summary>
	public static void Vignette() {
		Vignetting vignetting = Game.cam.GetComponent<Vignetting>();
		if(vignetting != null) {
			vignetting.enabled = Game.IntToBool(SaveManager.GetInt("DOF"));
			vignetting.intensity = 5.0f;
		}
	}
	
	/// <summary>
	/// Motion blur is looked up anywhere in the scene, not on Game.cam, and only the first one
	/// found is toggled.
	/// </summary>
	public static void MotionBlur() {
		CameraMotionBlur motionBlur = Object.FindObjectOfType<CameraMotionBlur>();
		if(motionBlur != null) {
			motionBlur.enabled = Game.IntToBool(SaveManager.GetInt("CamBlur"));
		}
	}

	/// <summary>
	/// Replaces the scene's 'Detail Layer' with a copy of the prefab placed at x = -1.15 and hides
	/// the original. It returns at once while the copy exists, and does nothing when the scene has
	/// no active 'Detail Layer'.
	/// </summary>
	public static void SpawnDetailLayer() {
		if(detailLayerGood != null) {
			return;
		}
		
		detailLayer = GameObject.Find("Detail Layer");
		if(detailLayer != null) { 
			detailLayerGood = Object.Instantiate(Resources.Load("Prefabs/Detail Layer", typeof(GameObject)), new Vector3(-1.15f, 0, 0), Quaternion.identity) as GameObject;
			detailLayer.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the scene layer again before removing the copy. This also lets a later
	/// SpawnDetailLayer find it, since GameObject.Find returns only active objects.
	/// </summary>
	public static void DestroyDetailLayer() {
		if(detailLayer != null) {
			detailLayer.SetActive(true);
			if(detailLayerGood != null) {
				Object.Destroy(detailLayerGood);
			}
		}
	}
	
	/// <summary>
	/// Clears the SpriteFire reference on every FirePoints component in the scene.
	/// </summary>
	public static void SpawnParticleFire() { 
		foreach(FirePoints fire in Object.FindObjectsOfType<FirePoints>()) {
			fire.SpriteFire = null;
		}
	}

	/// <summary>
	/// Toggles the camera's GlowEffect from the Bloom setting; a camera without one is left alone.
	/// </summary>
	public static void EnableGlowEffect() {
		GlowEffect glow = Game.cam.GetComponent<GlowEffect>();
		if(glow != null) {
			glow.enabled = Game.IntToBool(SaveManager.GetInt("Bloom"));
		}
	}
	
	/// <summary>
	/// Spawns the Shadow prefab once, 1 unit below the player and turned 180 degrees from the
	/// player's yaw. It then parents the shadow to the player so it follows. Nothing is spawned in
	/// lvl_charlie. In homestead the prefab's torch light child is switched off, so that child must
	/// exist there.
	/// </summary>
	public static void CreatePlayerShadow() {
		if(playerShadow != null) {
			return;
		}
		if(Application.loadedLevel != GameManager.lvl_charlie) {
			playerShadow = Object.Instantiate(Resources.Load("Prefabs/Shadow", typeof(GameObject)), 
				Game.player.transform.position - new Vector3(0, 1f, 0), 
				Quaternion.Euler(0, Game.player.transform.rotation.eulerAngles.y + 180, 0)) as GameObject;
			playerShadow.name = "Shadow";
			playerShadow.transform.parent = Game.player.transform;
			if(Application.loadedLevel == GameManager.lvl_homestead) {
				playerShadow.transform.FindChild("Flashlight_Rig:Tarch_Light").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Destroys the spawned shadow; once the destroy completes, the reference compares equal to
	/// null and CreatePlayerShadow can spawn a new one.
	/// </summary>
	public static void DestroyPlayerShadow() {
		if(playerShadow != null) {
			Object.Destroy(playerShadow);
		}
	}
}
