/*
 * Wraps Application.Quit, which closes the built application.
 */
using UnityEngine;

public static class QuitManager {
	public static void Quit() {
		Application.Quit();
	}
}
