/*
 * Builds and draws one controller map: a body image plus one ButtonPointer for each description
 * entry, all at the same scale. Drawing uses a single position, Offset + vLocation, for the image
 * and for every pointer.
 */
using System.Collections.Generic;
using GalvoVio;
using Microsoft.Xna.Framework;
using TRC_Helper.ControllerMap;

namespace TRC_Helper.ControllerMap
{
	public class ControllerMapManager
	{
		private ControllerImage controllerimage;
		private List<ButtonPointer> buttonpointers;

		public Vector2 vLocation;

		/// <summary>
		/// Copies the entries into pointers in list order. Entries added to the description
		/// afterwards do not appear. An empty list yields the body image alone.
		/// </summary>
		public ControllerMapManager(ControllerDescription controllerdescription, float Scale)
		{
			controllerimage = new ControllerImage(controllerdescription.controllertype, Scale);
			buttonpointers = new List<ButtonPointer>();
			for (int i = 0; i < controllerdescription.controllerDescriptors.Count; i++)
			{
				buttonpointers.Add(new ButtonPointer(controllerdescription.controllerDescriptors[i], controllerdescription.controllertype, Scale));
			}
		}

		public void UpdateControllerMapManager()
		{

		}

		/// <summary>
		/// The body is drawn first and the pointers after it, in list order, so labels come later
		/// in the same SpriteBatch. vLocation is a public field that defaults to zero and shifts
		/// the whole map together.
		/// </summary>
		public void DrawControllerMapManager(Vector2 Offset, Microsoft.Xna.Framework.Graphics.SpriteBatch pointspritebatch, Microsoft.Xna.Framework.Graphics.Texture2D ControllerSheet, SpringFont gamefont)
		{
			controllerimage.DrawControllerImage(Offset + vLocation, pointspritebatch, ControllerSheet);
			for (int i = 0; i < buttonpointers.Count; i++)
			{
				buttonpointers[i].DrawButtonPointer(Offset + vLocation, pointspritebatch, ControllerSheet, gamefont);
			}
		}

	}
}
