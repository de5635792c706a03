// Stand-in for Control Freak 2's input (ControlFreak2): it hands on to the engine stand-in's Input
// and keeps the cursor's state for the host to show.
using UnityEngine;

namespace ControlFreak2
{
	public static class CF2Input
	{
		public static bool GetMouseButton(int button) => Input.GetMouseButton(button);
		public static bool GetMouseButtonUp(int button) => Input.GetMouseButtonUp(button);
		public static bool GetKeyDown(KeyCode key) => Input.GetKeyDown(key);
	}

	public static class CFCursor
	{
		public static bool visible = true;
	}

	public static class CFScreen
	{
		public static bool lockCursor;
	}
}
