/*
 * Shows a collectible page as a full-screen image, opened by a player click or by a mouse press
 * while the scrapbook menu is active, and closed by crouch, either mouse button or the menu key.
 * StartDisplay and StopDisplay only set state; Update turns that state into a fade by lerping
 * fadeTo from startTime, and OnGUI draws with that alpha. The component is disabled while idle and
 * enabled only for the display and its fade-out. Closing an in-game page for the first time
 * records it in the save and checks the collector achievements.
 */
using UnityEngine;

public class interaction_player_readable : interaction_player_object
{
	public const int collectables = 50;

	/// <summary>
	/// Set while the page is shown; the click handlers skip StartDisplay while it is set, and
	/// StopDisplay does nothing while it is clear.
	/// </summary>
	protected bool triggered;
	protected Texture2D texture;

	public Texture2D readingMaterial;

	private float startTime;
	/// <summary>
	/// ready lets closing input through only 0.1 s after a start or stop; readyb blocks a new start
	/// until the fade-out reaches zero.
	/// </summary>
	private bool ready;
	private float fadeTo;
	private bool highlighted;
	
	private GameObject scrapbookmenu_go;
	private scrapbook_manager scrapBook;
	private scrapbook_manager scrapBook2;
	private GameObject ovrtheatre;
	private GameObject movietheatre;
	
	public Vector3 scrapbookScale = new Vector3( 16f, 16f, 16f );
	public Vector3 scrapbookRotation = new Vector3( 270f, 0f, 0f );
	public Vector3 scrapbookPosition = new Vector3( 0f, 0f, 0f );
	public Vector3 scrapbookPositionMenu = new Vector3( 0f, 0f, 0f );
	
	private float fadeTime = 0.25f;
	private bool direction = true;
	private bool readyb = true;

	private void Awake()
	{
		base.Awake();
		scrapbookmenu_go = GameObject.Find("Scrapbook Menu");
	}
	
	private void Start()
	{	
		base.Start();
		//Look at parent for scrapbook manager
		if (transform.parent != null)
		{		
			scrapBook = transform.parent.GetComponent<scrapbook_manager>();
		}
		
		//Try to get the menu scrapbook manager
		if (scrapbookmenu_go != null)
		{
			scrapBook2 = scrapbookmenu_go.GetComponent<scrapbook_manager>();
		}
		//It wasn't there, so look for one in the scene
		else
		{
			scrapBook2 = FindObjectOfType(typeof (scrapbook_manager)) as scrapbook_manager;
		}
		
		//See if we have a scrapbook manager defined
		if (scrapBook != null)
		{
			ovrtheatre = scrapBook.ovrtheatre;
			movietheatre = scrapBook.movietheatre;
		}
		else if (scrapBook2 != null)
		{
			ovrtheatre = scrapBook2.ovrtheatre;
			movietheatre = scrapBook2.movietheatre;
		}
		
		//If it's still null, we'll try to get OVRTheatre/MovieTheatre from Game.values
		if (ovrtheatre == null && Game.values != null)
		{
			ovrtheatre = Game.OVRTheatre;
			movietheatre = Game.MovieTheatre;
		}
		
		texture = TextureBuilder.CreateBlackTexture();
		bHighlightable = true;
		cHighlightColor = cStoryColor;
		// Update and OnGUI stay off until StartDisplay enables the component.
		enabled = false;
		
		_ObjectClicked = OnObjectClicked;
	}
	private void OnDisable ()
	{
                fadeTo = 0.0f;
    }
	public void OnMouseDown( )
	{
		if (!triggered && scrapbookmenu_go != null && scrapbookmenu_go.activeInHierarchy)
			StartDisplay();
	}

	private void OnMouseOver()
	{
		if (!highlighted && scrapbookmenu_go != null && scrapbookmenu_go.activeInHierarchy)
		{
			highlighted = true;
			renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
		}
	}

	private void OnMouseExit()
	{
		if (highlighted && scrapbookmenu_go != null && scrapbookmenu_go.activeInHierarchy)
		{
			highlighted = false;
			renderer.material.SetColor("_Color", new Color(0.2f, 0.2f, 0.2f, 1f));
		}
	}
	
	private void OnObjectClicked( bool pbClicked )
	{
		if (pbClicked && !triggered)
		{
			if (this.gameObject.name == "cb_18")
			{
				AchievementManager.SetAchievement( "ILLTAKEIT_ACHIEVEMENT_1", true );
			}
			StartDisplay();
		}
	}

	public virtual void StartDisplay()
	{
		if (readyb)
		{
			if (GameManager.VREnabled())
			{	
				ovrtheatre.SetActive(true); //Enable this so we set up the transform hierarchy before setting renderers
				movietheatre.renderer.material.SetTexture("_MainTex", readingMaterial);
				movietheatre.renderer.material.SetColor("_Color", Color.white);
			}
		
		
			if (Debug.isDebugBuild)
			{
				Debug.Log( "Displaying");
			}
			
			if (controls != null)
			{
				
				// In-game pages, not shown from the open menu, are dropped 500 units below where
				// they lay.
				if (scrapbookmenu_go == null || !scrapbookmenu_go.activeInHierarchy)
				{
					transform.position = transform.position - new Vector3(0f, 500f, 0f);
				}
				
				audioEngine.pagePickup.Play(1f, null, string.Empty, 500f, false);
				// Pausing, mouse look and movement are frozen while reading; StopDisplay restores
				// them.
				controls.pauseable = false;
				
				camscript.MouseSensitivity = Vector2.zero;
				mover.enabled = false;
			}
			else if (scrapBook != null)
			{
				scrapBook.audio.PlayOneShot((AudioClip)scrapBook.disp[Random.Range( 0, scrapBook.disp.Length)]);
			}
			startTime = Time.time;
			// Update then lerps fadeTo from 0.1 to 1 over fadeTime, so the page is fully shown
			// 0.25 s after startTime.
			fadeTo = 0.01f;
			direction = true;
			triggered = true;
			enabled = true;
			ready = false;
			readyb = false;
		}
	}

	public virtual void StopDisplay()
	{
		if (triggered)
		{
			if( GameManager.VREnabled() )
			{
				ovrtheatre.SetActive(false);
				movietheatre.renderer.material.SetColor("_Color", Color.black);
			}

			if (Debug.isDebugBuild)
			{
				Debug.Log( "Stopped Displaying");
			}
			
			
			if (controls != null)
			{
				//Collect the item
				if (SaveManager.GetInt(this.gameObject.name) == 0)
				{						
					gamegui.InitializeGUI("item", 3f, GUIManager.displayanimations.FADEINOUT, 1);	
					SaveManager.SetInt(this.gameObject.name, 1);

					// Counts the unbroken run of collected pages from cb_00 upward, names padded
					// to two digits, with 13 counted unchecked. E.g. cb_00 to cb_12 saved and
					// cb_14 missing: 13 pages, plus 13 makes 14, enough for the first achievement.
					// At most 51 can be counted, against a threshold of 50.
					int collected = 0;
					for (int i = 0; i < collectables + 1; i++)
					{
						if (i == 13) //Skip the file that has been destroyed
						{
							collected++;
							continue;
						}

						string pageNumber = i.ToString();
						if (i < 10)
						{
							pageNumber = "0" + i;
						}

						if (SaveManager.GetInt("cb_" + pageNumber) == 0)
						{
							break;
						}

						collected++;
					}

					if (collected >= 14)
					{
						AchievementManager.SetAchievement( "COLLECTOR_ACHIEVEMENT_1", true );
					}
					if (collected >= collectables)
					{
						AchievementManager.SetAchievement( "COLLECTOR_ACHIEVEMENT_2", true );
					}

					Invoke("Save", 0.1f);
				}
				
				//Set the sensitivity back
				float sens = Mathf.Clamp(SaveManager.GetFloat( "MouseSensitivity" ), 1, 10);
				camscript.MouseSensitivity = new Vector2( sens, sens );
				
				controls.pauseable = true;
				mover.enabled = true;
			}
			else if (scrapBook != null)
			{
				scrapBook.audio.PlayOneShot((AudioClip)scrapBook.disp[Random.Range( 0, scrapBook.disp.Length)]);
			}
			
			startTime = Time.time;
			// Reverses the fade: Update now lerps 1 to 0 over 0.25 s, and on reaching 0 it sets
			// readyb so StartDisplay works again and disables the component.
			direction = false;
			triggered = false;
		}
	}
	
	/*****************
	 * Main Functions
	 ****************/
	
	protected void Update()
	{
		if (input_manager.Crouch() || input_manager.LeftMouseDown() || input_manager.RightMouseDown())
		{
			// Input within 0.1 s of startTime is ignored, so the press that opened the page cannot
			// close it at once.
			if (ready)
			{
				StopDisplay();
			}
		}
		
		if (direction)
		{
			fadeTo = Mathf.Lerp(0.1f, 1f, (Time.time - startTime) / fadeTime);
		}
		else
		{
			fadeTo = Mathf.Lerp(1f, 0f, (Time.time - startTime) / fadeTime);
		}
		
		if (Time.time - startTime > 0.1f)
		{
			ready = true;
		}
		
		if (fadeTo <= 0f)
		{
			readyb = true;
			enabled = false;
		}
	}
	
	protected void OnGUI()
	{
		if (Event.current.type == EventType.KeyDown && input_manager.MenuKeyDown() && ready)
		{
			StopDisplay();
		}
		
		// Both textures use this alpha: the black texture stretched over the whole screen behind
		// the page, which is scaled to fit without stretching.
		GUI.color = new Color( 1f, 1f, 1f, fadeTo );
		
		if( !GameManager.VREnabled() )
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), texture, ScaleMode.StretchToFill);
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), readingMaterial, ScaleMode.ScaleToFit);
		}
	}

	protected void Save()
	{
		AutoSave.Save();
	}
} 
