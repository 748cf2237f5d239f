/*
 * Joystick positions and moves, plus Hold and Blank. Count comes last, so it equals eleven.
 */
using TRC_Helper.BusyMessages;
using GalvoVio;

namespace TRC_Helper.ControllerUI
{
	public enum JoystickMovementPos
	{
		Centre,
		Centre_Up,
		Centre_Down,
		Centre_Left,
		Centre_Right,
		Left_Centre,
		Right_Centre,
		Up_Centre,
		Down_Centre,
		Hold,
		Blank,
		Count
	}
}
