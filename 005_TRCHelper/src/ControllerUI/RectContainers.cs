/*
 * Holds a bare array of rectangles and has no behaviour of its own.
 */
using Microsoft.Xna.Framework;
namespace TRC_Helper.ControllerUI
{
    class RectContainers
    {
        public Rectangle [] rectangles;
    }
}
