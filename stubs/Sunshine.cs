// Stand-in for the Sunshine shadow plug-in: its settings component and enums, keeping the values
// the game sets; nothing is rendered.
using UnityEngine;

public enum SunshineLightResolutions { LowResolution, MediumResolution }
public enum SunshineShadowFilters { PCF4x4 }
public enum SunshineUpdateInterval { EveryFrame, AfterXMovement }
public enum SunshineShaderSets { DesktopShaders, MobileShaders }

public class Sunshine : MonoBehaviour
{
	public bool ScatterEnabled = true;
	public float ScatterIntensity = 1f;
	public float TerrainLODTweak;
	public SunshineLightResolutions LightmapResolution = SunshineLightResolutions.MediumResolution;
	public SunshineShadowFilters ShadowFilter;
	public SunshineUpdateInterval UpdateInterval;
	public float UpdateIntervalMovement;
	public SunshineShaderSets ShaderSet;
}
