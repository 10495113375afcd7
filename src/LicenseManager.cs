/*
 * Reports whether the full version is licensed; it always returns true.
 */
using UnityEngine;

public class LicenseManager : MonoBehaviour {
	public static bool IsFullVersion() {
		return true;
	}
}
