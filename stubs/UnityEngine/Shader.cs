// Stand-in for the Unity engine's scripting API (UnityEngine): Shader, known by name only.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		// The same Shader object for a name every time, as the engine gives.
		public static Shader Find (string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
			return s;
		}

		// Nothing to compile ahead of time here.
		public static void WarmupAllShaders () {}
	}
}
