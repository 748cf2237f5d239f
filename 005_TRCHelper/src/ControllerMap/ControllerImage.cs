/*
 * Draws the full controller picture from the top-left area of the controller sheet. The
 * constructor picks a cell size per platform, centres the origin on that cell and sets the scale.
 * Any other platform throws.
 */
using System;
using GalvoVio;
using Microsoft.Xna.Framework;

namespace TRC_Helper.ControllerMap
{
	public class ControllerImage : GameObject
	{
		public ControllerImage(ControllerType controllertype, float Scale)
		{
			switch (controllertype)
			{
				case ControllerType.PlayStation4:
					// ButtonPointerData's PS4 pointer cells sit right of or below this 187×127
					// cell on the same sheet.
					DrawRect = new Rectangle(0, 0, 187, 127);
					SetDrawOriginToCentre();
					break;
				case ControllerType.Xbox360:
					DrawRect = new Rectangle(0, 0, 167, 117);
					SetDrawOriginToCentre();
					break;
				case ControllerType.NintendoSwitch:
					DrawRect = new Rectangle(0, 0, 188, 109);
					SetDrawOriginToCentre();
					break;
				default:
					throw new Exception("NOT DONE");
			}
			scale = Scale;
		}

		public void UpdateControllerImage()
		{

		}

		public void DrawControllerImage(Vector2 Offset, Microsoft.Xna.Framework.Graphics.SpriteBatch pointspritebatch, Microsoft.Xna.Framework.Graphics.Texture2D ControllerSheet)
		{
			Draw(pointspritebatch, ControllerSheet, Offset);
		}
	}
}
