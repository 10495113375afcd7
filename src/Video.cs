using UnityEngine;

/// <summary>
/// The transition video: Play shows the movie full screen with its sound, and when the sound ends
/// the next level loads.
/// </summary>
public class Video : MonoBehaviour
{
	public Texture movie;
	public int nextLevel = GameManager.lvl_forest;
	private bool playing;

	public void Play()
	{
		playing = true;
		audio.Play();
		Invoke("Finished", audio.clip.length);
	}

	void Finished()
	{
		playing = false;
		Game.Load(nextLevel, LoadingScreen.loadScreens.BLACK);
	}

	void OnGUI()
	{
		if (playing) StereoGUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), movie, ScaleMode.StretchToFill, true, 0f);
	}
}
