/*
 * Two readable notes unlock a scene change together. Each marks itself read when its display
 * closes. Whichever closes second, with the other already read, activates kate, hides charlie and
 * stairCollision, and schedules a crying sound 4 to 9 whole seconds later.
 */
using UnityEngine;
using System.Collections;

public class BurntNotebook : interaction_player_readable
{
	[HideInInspector] public bool read = false;
	public CRFinal crfinal;
	public GameObject kate;
	public GameObject charlie;
	public GameObject stairCollision;
	
	public void OnMouseDown()
	{
		if (!triggered) StartDisplay();
	}
	
	public override void StopDisplay()
	{
		// triggered comes from interaction_player_readable; the flag is set before the partner is
		// checked, so either reading order works, and base.StopDisplay runs in every case.
		if (triggered)
		{
			read = true;
			
			if (read && crfinal.read)
			{
				kate.SetActive(true);
				
				StartCoroutine(GirlCry());
				
				charlie.SetActive(false);
				stairCollision.SetActive(false);
			}
		}
		
		base.StopDisplay();
	}
	
	private IEnumerator GirlCry()
	{
		yield return new WaitForSeconds(Random.Range(4, 10));
		
		audioEngine.girlCry.Play(0.4f, kate, string.Empty, 500, false);
	}
}

public class CRFinal : interaction_player_readable
{
	[HideInInspector] public bool read = false;
	public BurntNotebook burntnotebook;
	public GameObject kate;
	public GameObject charlie;
	public GameObject stairCollision;
	
	public void OnMouseDown()
	{
		if (!triggered) StartDisplay();
	}
	
	public override void StopDisplay()
	{
		if (triggered)
		{
			read = true;
			
			// Same logic as BurntNotebook.StopDisplay, with the partner's read flag checked here.
			if (read && burntnotebook.read)
			{
				kate.SetActive(true);
				
				StartCoroutine(GirlCry());
				
				charlie.SetActive(false);
				stairCollision.SetActive(false);
			}
		}
		
		base.StopDisplay();
	}
	
	private IEnumerator GirlCry()
	{
		yield return new WaitForSeconds(Random.Range(4, 10));
		
		audioEngine.girlCry.Play(0.4f, kate, string.Empty, 500, false);
	}
}
