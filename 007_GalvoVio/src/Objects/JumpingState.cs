/*
 * A jump has three stages: not jumping, jumping, and complete.
 */
using Microsoft.Xna.Framework;

namespace GalvoVio.Objects
{
    public enum JumpingState
    {
        NotJumping,
        Jumping,
        JumpComplete
    }
}
