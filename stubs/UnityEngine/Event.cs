// Stand-in for UnityEngine's Event (Unity engine), for running Black Ice without Unity.
namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, Repaint }

	// The frame's one GUI event, set by GUI.DoFrame from Input.
	public class Event
	{
		public static Event current { get; } = new Event();

		public EventType type = EventType.Repaint;
		public bool shift;

		// The mouse in the coordinates of the current window, group or area.
		public Vector2 mousePosition { get { return GUI.LocalMouse(); } }
	}
}
