// Stand-in for the Unity engine's scripting API (UnityEngine): Event, the GUI event being handled (a key press in a frame where a key or button went down, else a repaint).
namespace UnityEngine
{
	public enum EventType { KeyDown = 4, Repaint = 7 }

	public class Event
	{
		public static Event current { get; set; } = new Event();

		public EventType type { get; set; } = EventType.Repaint;
	}
}
