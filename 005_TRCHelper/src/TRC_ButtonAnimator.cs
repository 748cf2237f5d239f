/*
 * Declares a subclass of GalvoVio.GameObject that adds nothing beyond an empty constructor, so its
 * behaviour comes from the base class.
 */
using Android.App;
using Android.Graphics;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GalvoVio;

//Runtime Helper code for TRCVR
namespace TRC_Helper
{
    public class TRC_ButtonAnimator : GalvoVio.GameObject
    {
        /// <summary>
        /// The body is empty, so construction only runs the base class's parameterless constructor,
        /// which C# calls implicitly.
        /// </summary>
        public TRC_ButtonAnimator()
        {
        }
    }
}
