// Stand-in for the Unity engine's scripting API (UnityEngine): Behaviour, a component that can be enabled or disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledField = true;

		// A script's OnEnable/OnDisable follow the change.
		public bool enabled {
			get { return enabledField; }
			set {
				if (enabledField == value) return;
				enabledField = value;
				if (this is MonoBehaviour) EngineHost.SyncBehaviour((MonoBehaviour)this);
			}
		}
	}
}
