// Stand-in for the Unity engine's scripting API (UnityEngine): Event, the GUI event being handled (a key press in a frame where a key or button went down, else a repaint).
namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }

	public class Event
	{
		public static Event current { get; set; } = new Event();

		public EventType type { get; set; } = EventType.Repaint;
	}
}
