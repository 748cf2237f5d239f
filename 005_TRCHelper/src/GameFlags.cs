/*
 * Holds shared text sizing values. GetTextScale enlarges a size by half for Japanese, so 2.5
 * becomes 3.75, and leaves every other language unchanged.
 */
using GalvoVio.Localization;

namespace TRC_Helper {
	public class GameFlags {
		public static float DefaultFontSize = 1.25f;

		public static float GetTextScale(float currentValue) {
			switch (TRC_Main.language) {
				case Language.English:
					return currentValue;
				case Language.Japanese:
					return currentValue * 1.5f;
				default:
					return currentValue;
			}
		}
	}

	public class TextSettings {
		public static float LineHeightMultiplier = 1f;
	}
}
