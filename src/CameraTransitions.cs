/*
 * Draws a full-screen texture over the view with an alpha that moves between 0 and 1 over a set
 * time, to fade in from or out to a color or texture. All fade state is static, so only one fade
 * runs at a time and each call replaces the last one. The public static methods set that state and
 * enable the shared component, and its OnGUI advances the alpha on each GUI pass and draws the
 * texture.
 */
using System;
using UnityEngine;

public class CameraTransitions : MonoBehaviour
{
    public static Texture black;

    public static Texture white;

    private static CameraTransitions instanceData;

    private static Texture displayTexture;

    private static float currentAlphaFadeValue;

    private static float initialAlphaFadeValue;

    private static float endingAlphaFadeValue;

    private static float timeCache;

    private static float fadeTime;

    /// <summary>
    /// On first access this creates a named GameObject that survives scene loads, so a fade carries
    /// on across level changes.
    /// </summary>
    public static CameraTransitions instance
    {
        get
        {
            if (CameraTransitions.instanceData == null)
            {
                GameObject singleton = new GameObject();
                singleton.name = "Camera Transition Manager";
                UnityEngine.Object.DontDestroyOnLoad(singleton);
                CameraTransitions.instanceData = singleton.AddComponent<CameraTransitions>();
            }
            return CameraTransitions.instanceData;
        }
    }

    public static void FadeFrom(Color color, float time = 0)
    {
        CameraTransitions.FadeFrom(TextureBuilder.CreateColoredTexture(color), time);
    }

    public static void FadeFrom(Texture fadeFrom, float time = 0)
    {
        CameraTransitions.instance.enabled = true;
        CameraTransitions.currentAlphaFadeValue = 1f;
        CameraTransitions.initialAlphaFadeValue = 1f;
        CameraTransitions.endingAlphaFadeValue = 0f;
        CameraTransitions.timeCache = Time.time;
        CameraTransitions.fadeTime = time;
        CameraTransitions.displayTexture = fadeFrom;
    }

    public static void FadeTo(Texture fadeTo, float time = 0)
    {
        CameraTransitions.instance.enabled = true;
        CameraTransitions.currentAlphaFadeValue = 0f;
        CameraTransitions.initialAlphaFadeValue = 0f;
        CameraTransitions.endingAlphaFadeValue = 1f;
        CameraTransitions.timeCache = Time.time;
        CameraTransitions.fadeTime = time;
        CameraTransitions.displayTexture = fadeTo;
    }

    public static void FadeTo(Color color, float time = 0)
    {
        CameraTransitions.FadeTo(TextureBuilder.CreateColoredTexture(color), time);
    }

    /// <summary>
    /// Fades out whatever texture is current, starting again from full alpha rather than from the
    /// alpha on screen now.
    /// </summary>
    public static void Stop(float time = 0)
    {
        CameraTransitions.FadeFrom(CameraTransitions.displayTexture, time);
    }

    private void OnGUI()
    {
        // Only a finished fade-out turns the component off. After a FadeTo completes, it keeps
        // drawing the texture at full alpha.
        if (CameraTransitions.endingAlphaFadeValue == 0f && CameraTransitions.currentAlphaFadeValue == 0f)
        {
            base.enabled = false;
            return;
        }
        // Adding 0.01 to fadeTime avoids dividing by zero when the time is 0. With fadeTime 2 and
        // 1 s elapsed, t is about 0.4975, so a FadeTo sits near alpha 0.5. Lerp clamps t to 1 once
        // the time is up.
        CameraTransitions.currentAlphaFadeValue = Mathf.Lerp(CameraTransitions.initialAlphaFadeValue, CameraTransitions.endingAlphaFadeValue, (Time.time - CameraTransitions.timeCache) / (CameraTransitions.fadeTime + 0.01f));
        GUI.color = new Color(1f, 1f, 1f, CameraTransitions.currentAlphaFadeValue);
        StereoGUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), CameraTransitions.displayTexture, ScaleMode.StretchToFill, true, 0f);
    }

    /// <summary>
    /// black and white stay null until some CameraTransitions component has run Start.
    /// </summary>
    private void Start()
    {
        CameraTransitions.black = TextureBuilder.CreateBlackTexture();
        CameraTransitions.white = TextureBuilder.CreateWhiteTexture();
    }
}
