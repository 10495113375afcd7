/*
 * On wake, clones every FastBloom and SunShafts component found on the object named "Main Camera"
 * onto this object, and does nothing when no such camera exists.
 */
using UnityEngine;
using System;

public class ImageEffectsManager : MonoBehaviour
{
    void Awake()
    {
        GameObject mainCamera = GameObject.Find("Main Camera");
        if (mainCamera == null) return;
        foreach (FastBloom bloom in mainCamera.GetComponents<FastBloom>()) CopyComponent<FastBloom>(bloom, gameObject);
        foreach (SunShafts shafts in mainCamera.GetComponents<SunShafts>()) CopyComponent<SunShafts>(shafts, gameObject);
    }

    public static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        System.Type type = original.GetType();
        Component copy = destination.AddComponent(type);
        // Type.GetFields returns public fields only, so properties and private state keep the new
        // component's defaults, and the original stays on its source.
        System.Reflection.FieldInfo[] fields = type.GetFields();
        foreach (System.Reflection.FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }
        return copy as T;
    }
}
