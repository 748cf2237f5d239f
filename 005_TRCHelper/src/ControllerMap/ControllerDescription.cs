/*
 * Describes one controller map: the platform it is for and an ordered list of button-to-label
 * entries. ControllerMapManager reads the list once, when it is constructed.
 */
using GalvoVio;
using System.Collections.Generic;

namespace TRC_Helper.ControllerMap
{
	public class ControllerDescriptEntry
	{
		public string Display;
		public ControllerButton controllerbutton;

		public ControllerDescriptEntry(string _Display, ControllerButton _controllerbutton)
		{
			Display = _Display;
			controllerbutton = _controllerbutton;
		}
	}

	public class ControllerDescription
	{
		public List<ControllerDescriptEntry> controllerDescriptors;
		public ControllerType controllertype;

		public ControllerDescription(ControllerType _controllertype)
		{
			controllertype = _controllertype;
			controllerDescriptors = new List<ControllerDescriptEntry>();
		}

		/// <summary>
		/// Appends without checking for duplicates. A repeated button gives two pointers drawn at
		/// the same spot.
		/// </summary>
		public void AddControllerDescriptEntry(ControllerDescriptEntry descriptionentry)
		{
			controllerDescriptors.Add(descriptionentry);
		}
	}
}
