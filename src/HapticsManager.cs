/*
 * Entry points for controller vibration; in the editor both return early, and otherwise they only
 * clamp bigMotor to 0–1.
 */
using UnityEngine;

public static class HapticsManager {
	public static class Vibration_Motors {
		public const int Left_Right = 0;
	}
	
	public static void SetVibration(int controllerIndex, bool smallMotor, float bigMotor = 0) {
		bigMotor = Mathf.Clamp(bigMotor, 0f, 1f);
		
		if(Application.isEditor) {
			return;
		}
	}
	
	public static void StopVibration(int controllerIndex) {
		
		if(Application.isEditor) {
			return;
		}
	}	
}
