using UnityEngine;
using System;

/// <summary>
/// Copies the bloom and sun-shaft effects from "Main Camera" onto this object.
/// </summary>
public class ImageEffectsManager : MonoBehaviour
{
    void Awake()
    {
        GameObject g = GameObject.Find("Main Camera");
        if (g == null) return;
        Component[] comp = g.GetComponents<FastBloom>();
        foreach (FastBloom comp2 in comp) CopyComponent<FastBloom>(comp2, gameObject);
        Component[] comp3 = g.GetComponents<SunShafts>();
        foreach (SunShafts comp4 in comp3) CopyComponent<SunShafts>(comp4, gameObject);
    }

    /// <summary>
    /// Copies only public fields through reflection. Properties and private state are not carried
    /// over.
    /// </summary>
    public static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        System.Type type = original.GetType();
        Component copy = destination.AddComponent(type);
        System.Reflection.FieldInfo[] fields = type.GetFields();
        foreach (System.Reflection.FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }
        return copy as T;
    }
}
