// Stand-in for the camera image effects (Unity's standard image effects and the project's extra
// post effects): components that keep the values the game sets; nothing is rendered.
using UnityEngine;

public enum AAMode { FXAA3Console }

public class GlowEffect : MonoBehaviour { }

public class SunShafts : MonoBehaviour { }

public class FastBloom : MonoBehaviour { }

public class CameraMotionBlur : MonoBehaviour { }

public class SSAOEffect : MonoBehaviour { }

public class Vignetting : MonoBehaviour
{
	public float intensity = 0.375f;
	public float chromaticAberration = 0.2f;
}

public class NoiseEffect : MonoBehaviour
{
	public float grainIntensityMax = 0.2f;
	public float scratchIntensityMax = 0.25f;
}

public class Fisheye : MonoBehaviour
{
	public float strengthX = 0.05f;
	public float strengthY = 0.05f;
}

public class DesaturateEffect : MonoBehaviour
{
	public float desaturateAmount;
}

public class Color3Grading : MonoBehaviour
{
	public float BlendAmount;
}

public class GammaCorrectionEffect : MonoBehaviour
{
	public float gamma = 1f;
}

public class AntialiasingAsPostEffect : MonoBehaviour
{
	public AAMode mode = AAMode.FXAA3Console;
}
