using System;

namespace Spring.UI.Utils
{
	class CloudSaveStripper : GalvoVio.GameObject
	{
		public static char CloudSaveStripSymbol = '#';

		public static string StripCloudSaveString(string fullString, out string saveDescriptor)
		{
			// Splits at the last '#', so the save text may contain '#' but the descriptor may not:
			// "a#b#c" gives "a#b" and "c". A null fullString throws here.
			var indexOfDescriptorSymbol = fullString.LastIndexOf(CloudSaveStripSymbol);

			string outputString;
			if (indexOfDescriptorSymbol != -1)
			{
				// We have a cloud save descriptor to pull out
				outputString = fullString.Substring(0, indexOfDescriptorSymbol);

				saveDescriptor = fullString.Substring(indexOfDescriptorSymbol + 1, fullString.Length - indexOfDescriptorSymbol - 1);
			}
			else
			{
				// We don't appear to have a cloud save descriptor, so return the full string
				outputString = fullString;

				// With no '#', the whole string is the save and the descriptor is empty.
				saveDescriptor = "";
			}

			return outputString;
		}

		public static string AppendCloudDescriptorToSaveString(string saveString, string saveDesc)
		{
			// Inverse of StripCloudSaveString only when saveDesc holds no '#'.
			return saveString + CloudSaveStripSymbol + saveDesc;
		}
	}
}
