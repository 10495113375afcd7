using UnityEngine;

/// <summary>
/// Smoke trigger: shows the escape text, then ends the game three seconds later.
/// </summary>
public class SmokeDetector : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "FPS") 
        {
            Game.gamegui.InitializeGUI( "escape", 4f, GUIManager.displayanimations.FADEINOUT, 1 );
            Invoke( "Death", 3f );
        }
    }
    
    /// <summary>
    /// The achievement is set before the loss is reported.
    /// </summary>
    private void Death()
    {
        AchievementManager.SetAchievement( "ESCAPED_ACHIEVEMENT_1", true );
        Game.endgame.PlayerLost( true );
    }
}
