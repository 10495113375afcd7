/*
 * Blacks out the screen and runs a timed glitch sequence ending in the credits when this object
 * first collides with something. OnGUI draws a 2x2 opaque black texture over the whole screen only
 * while the component is enabled, so toggling enabled switches the overlay on and off. Each step
 * schedules the next with Invoke, at 0.5 s, 1.5 s, 5.5 s and 5.7 s after the impact.
 */
using UnityEngine;

public class EndHitGround : MonoBehaviour
{
	private bool collided;
	private Texture2D texture;
	
	private void Start()
	{
		// Disabled at start so OnGUI draws nothing; Unity still delivers collision messages and
		// Invoke calls to a disabled component.
		this.enabled = false;
		
		texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		texture.SetPixel(0, 0, new Color(0, 0, 0, 1));
		texture.SetPixel(1, 0, new Color(0, 0, 0, 1));
		texture.SetPixel(0, 1, new Color(0, 0, 0, 1));
		texture.SetPixel(1, 1, new Color(0, 0, 0, 1));
		texture.Apply();
	}
	
	private void OnCollisionEnter()
	{
		if (!collided)
		{
			this.enabled = true;
			
			Game.audioEngine.death.Play(1, gameObject, string.Empty, 500, false);
			
			collided = true;
			Game.glitch.GlitchEffect(0, 0);
			Game.glitch.scaredsound = false;
			
			// Velocity is cleared first so the explosion impulse replaces the fall speed rather
			// than adding to it.
			rigidbody.velocity = new Vector3(0, 0, 0);
			rigidbody.AddExplosionForce(175, transform.position + new Vector3(-1, -1, 0), 5);
			
			Invoke("Glitch1", 0.5f);
		}
	}
	
	private void Glitch1()
	{
		this.enabled = false;
		
		Game.audioEngine.fallImpact.Play();
		Game.glitch.GlitchEffect(0.5f, 5);
		
		Invoke("Glitch2", 1.0f);
	}
	
	private void Glitch2()
	{
		Game.audioEngine.fallImpact.Play();
		Game.glitch.GlitchEffect(1.0f, 10);
		
		Invoke("Finale", 4.0f);
	}
	
	private void Finale()
	{
		Game.glitch.GlitchEffect(0.16f, 500);
		
		Invoke("Credits", 0.2f);
	}
	
	private void Credits()
	{
		this.enabled = true;
		Application.LoadLevel(GameManager.lvl_credits);
	}
	
	private void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture, ScaleMode.StretchToFill);
	}
}
