/*
 * Runs an on-screen recording clock that ticks once a second, starting from GameManager's total
 * plus a starting offset. It shows the time as HH:MM:SS, blinks a rec indicator on alternate
 * seconds and shrinks a battery bar by level.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	public int startingseconds;
	
	private TextMesh text;
	private Transform batlife;
	private Material batlifemat;
	private Material rec;
	private int hours;
	private int minutes;
	private int seconds;
	
	private void Start()
	{
		batlife = transform.FindChild("GUICam/GUI_BatLife");
		batlifemat = batlife.FindChild("Mesh").renderer.material;
		text = transform.FindChild("GUICam").GetComponentInChildren<TextMesh>();
		rec = transform.FindChild("GUICam/GUI_Rec").renderer.material;
		InvokeRepeating("UpdateTime", 0f, 1f);
		text.renderer.material.color = new Color(text.renderer.material.color.r,text.renderer.material.color.g,text.renderer.material.color.b,0.6f);
		
		// The total may exceed 59 seconds; the first tick carries the excess into minutes and
		// hours.
		seconds = GameManager.totalseconds+startingseconds;
		
		// The bar width is divided by the level index minus 5, clamped to 1 to 5. Level 8 gives
		// one third, level 6 or lower keeps full width, and level 10 or higher gives one fifth.
		float value = 1f/Mathf.Clamp(Application.loadedLevel-5f,1f,5f);
		batlife.transform.localScale = new Vector3(batlife.transform.localScale.x*value,batlife.transform.localScale.y,batlife.transform.localScale.z);
		batlifemat.SetTextureScale("_MainTex", new Vector2(value,1));
	}
	
	private void UpdateTime()
	{
		processSeconds();
		processMinutes();
		text.text = LeadingZeros(hours) + ":" + LeadingZeros(minutes) + ":" + LeadingZeros(seconds);
		// Even seconds hide the rec indicator, and odd seconds show it at 0.65 alpha.
		if (seconds%2 == 0)
			rec.color = new Color(rec.color.r,rec.color.g,rec.color.b,0);
		else
			rec.color = new Color(rec.color.r,rec.color.g,rec.color.b,0.65f);
	}
	
	/// <summary>
	/// Runs after processSeconds so the minutes it carried roll over into hours on the same tick.
	/// </summary>
	private void processMinutes()
	{
		while (minutes>=60) {
			hours++;
			minutes -= 60;
		}
	}
	
	private void processSeconds()
	{
		seconds++;
		GameManager.AddTime();
		
		while (seconds>=60) {
			minutes++;
			seconds -= 60;
		}
	}
	
	private string LeadingZeros(int i)
	{
		if(i<10) return "0" + i; else return i.ToString();
	}
	
}
