/*
 * Holds one Switch controller's identity, layout, orientation, LED index, main and sub colours as
 * RGBA bytes, held buttons and stick axes in public fields. Callers fill these fields.
 */
using GalvoVio.Input;
using Microsoft.Xna.Framework;

namespace GalvoVio.Input.Switch
{
    public class SwitchControllerStatus
    {
		/// <summary>
		/// Sizes switchButtonTypeHeld to ControllerButton.Count (30) entries, all false, one for
		/// each button before Count.
		/// </summary>
		public SwitchControllerStatus()
		{
			switchButtonTypeHeld = new bool[(int)ControllerButton.Count];
		}
		public bool IsConnected;
		public SwitchOrient thisOrient;
		public SwitchConfig thisconfig;
		public SwitchID thisID;
		public int PlayerIndex;
		public int ControllerIndex;
		public byte LedIndex;
		// 1st Colours
		public byte firstMainR;
		public byte firstMainG;
		public byte firstMainB;
		public byte firstMainA;
		// 2nd Colours
		public byte secondMainR;
		public byte secondMainG;
		public byte secondMainB;
		public byte secondMainA;
		// 1st Subs
		public byte firstSubR;
		public byte firstSubG;
		public byte firstSubB;
		public byte firstSubA;
		// 2nd Subs
		public byte secondSubR;
		public byte secondSubG;
		public byte secondSubB;
		public byte secondSubA;
		// Buttons Held
		public bool isAnyButtonPressed;
		public bool[] switchButtonTypeHeld;
		// Sticks
		public Vector2 LeftAxisPos;
		public Vector2 RightAxisPos;

		public void UpdateSwitchState(int ControllerNum)
		{
		}

		/// <summary>
		/// buttonHeld is cleared first, so the !buttonHeld test always passes. It ends equal to
		/// buttonState: true only when buttonState is true.
		/// </summary>
		public void UpdateButtonPressed(ref bool buttonHeld, bool buttonState)
		{
			buttonHeld = false;
			if (!buttonHeld & buttonState == true)
			{
				buttonHeld = true;
			}
		}
	}

}
