using Microsoft.Xna.Framework;

namespace GalvoVio.Input.Switch
{
	public class StickStatus
	{
		/// <summary>
		/// Position of the stick on X and Y.
		/// </summary>
		public Vector2 AxisPos = new Vector2(); // XY Vector of stick position
		public int ControllerIndex;
		public bool IsLeftJoyCon;
		/// <summary>
		/// Holds the controller layout as a SwitchConfig value.
		/// </summary>
		public SwitchConfig thisconfig;
	}

}
