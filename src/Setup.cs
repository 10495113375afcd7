using UnityEngine;

/// <summary>
/// Runs first in a scene. It resets the time scale after any pause, loads settings and makes sure
/// one Loader object exists.
/// </summary>
public class Setup : MonoBehaviour
{
    void Awake()
    {
        Time.timeScale = 1f;

        Shader.WarmupAllShaders(); //Pre-caches game shaders to prevent Unity from loading them on demand (causes stuttering).
        GameManager.InitializePlayerPrefs(false);
        GameManager.ApplyGraphicsSettings();

        if (!GameObject.Find("Loader"))
        {
            // The Loader is placed far from the playable area.
            GameObject objLoader = Instantiate(Resources.Load("Prefabs/Loader", typeof(GameObject)), new Vector3(5000f, 5000f, -5000f), transform.rotation) as GameObject;
            objLoader.name = "Loader";
        }

        LeaderboardManager.UpdateStat("GAMES_PLAYED", 1f);
    }
}
