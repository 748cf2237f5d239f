using Spring.UI.ButtonNew;
using Spring.UI.Generic;

namespace Spring.UI.Factory
{
	internal class ButtonFactory
	{
		public const float BUTTON_LENGTH_SMALL = 200f;
		public const float BUTTON_LENGTH_MEDIUM = 300f;
		public const float BUTTON_HEIGHT = 60f;

		/// <summary>
		/// A button ButtonLength long; a negative length takes defaultlength's.
		/// </summary>
		public static newButtonBase CreateNewButton(string Text, DefaultButtonLength defaultlength, float ButtonLength)
		{
			return new newButtonBase(Text, defaultlength, ButtonLength, BUTTON_HEIGHT);
		}
	}
}
