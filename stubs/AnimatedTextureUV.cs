// Stand-in for the texture-scrolling add-on (animates a material's UVs): nothing is rendered, the
// component only marks the animated objects.
using UnityEngine;

public class AnimatedTextureUV : MonoBehaviour { }
