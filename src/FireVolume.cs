/*
 * Burns the player while they stay in this trigger, drawing a fading full-screen fire texture and
 * draining Game.view.Sanity on each physics step. The component stays disabled, so FixedUpdate and
 * OnGUI do nothing, until the player enters. Leaving, moving farther out than the entry distance,
 * or Game.view.lost turns it off again through CancelFireEffect.
 */
using UnityEngine;

public class FireVolume : MonoBehaviour
{
	public float max_Alpha = 1.0f, current_Alpha = 1.0f, fireDamage, fireTickTime;
	public Texture fire_texture;
	private float minDist;
	
	public float alphaTickDown = 0.05f;
	
	public void Awake()
	{
		this.enabled = false;
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if (other.collider.gameObject == Game.player)
		{
			GameManager.timesBurned++;
			
			this.enabled = true;
			
			minDist = Vector3.Distance(Game.player.transform.position, transform.position);
			
			FireEffect();
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if (other.collider.gameObject == Game.player)
		{
			CancelFireEffect();
		}
	}
	
	private void OnGUI()
	{
		current_Alpha = Mathf.Clamp(current_Alpha, 0.0f, 1.0f);
		GUI.color = new Color(1.0f, 1.0f, 1.0f, current_Alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fire_texture, ScaleMode.StretchToFill);
	}
	
	public void FixedUpdate()
	{
		if (!Game.view.lost && Vector3.Distance(Game.player.transform.position, transform.position) <= minDist)
		{
			// Example: with max_Alpha 1 and the default tick of 0.05, the overlay fades to 0 after
			// 20 physics steps, and OnGUI clamps it so it never goes negative; hardcore mode
			// drains four times fireDamage per step.
			current_Alpha -= alphaTickDown;
			
			if (GameManager.isHardcore())
			{
				Game.view.Sanity -= fireDamage*4;
			}
			else
			{
				Game.view.Sanity -= fireDamage;
			}
		}
		else
		{
			CancelFireEffect();
		}
	}
	
	private void FireEffect()
	{
		current_Alpha = max_Alpha;
		Game.audioEngine.fireEffect.Play(1, null, string.Empty, 500, false);
		
		// FireEffect re-arms itself every fireTickTime seconds, resetting the alpha and replaying
		// the sound; the IsInvoking check keeps a new entry from stacking a second timer.
		if (!IsInvoking("FireEffect"))
		{
			Invoke("FireEffect", fireTickTime);
		}
	}
	
	private void CancelFireEffect()
	{
		// CancelInvoke with no arguments also stops the repeating FireEffect.
		CancelInvoke();
		this.enabled = false;
		
		if (Game.view.lost) gameObject.SetActive(false);
	}
}
