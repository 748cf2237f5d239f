/*
 * Declares an internal class holding a single static method that takes no arguments and returns
 * nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GalvoVio;

namespace TRC_Helper.ControllerUI.InputConfig
{
    internal class ConfigViewer
    {
        internal static void OpenControllerConfig()
        {
        }
    }
}
