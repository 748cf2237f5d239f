namespace GalvoVio.Buttons
{
    /// <summary>
    /// Turns held directions into menu steps: one at once, then after FirstRepeatDelay one every
    /// RepeatDelay seconds while the same direction stays held.
    /// </summary>
    public class ButtonRepeater
    {
        public float FirstRepeatDelay = 0.5f;
        public float RepeatDelay = 0.15f;
        private DirectionPressed Held = DirectionPressed.None;
        private float TimeToRepeat;

        /// <summary>
        /// True on a step, with its direction. Two directions held together give a diagonal when
        /// AllowDiagonals, else the first of up, right, down, left.
        /// </summary>
        public bool UpdateMenuRepeats(float DeltaTime, out DirectionPressed direction, bool Up, bool Down, bool Left, bool Right, bool AllowDiagonals)
        {
            direction = DirectionPressed.None;
            if (AllowDiagonals && Up && Right) direction = DirectionPressed.NorthEast;
            else if (AllowDiagonals && Down && Right) direction = DirectionPressed.SouthEast;
            else if (AllowDiagonals && Down && Left) direction = DirectionPressed.SouthWest;
            else if (AllowDiagonals && Up && Left) direction = DirectionPressed.NorthWest;
            else if (Up) direction = DirectionPressed.Up;
            else if (Right) direction = DirectionPressed.Right;
            else if (Down) direction = DirectionPressed.Down;
            else if (Left) direction = DirectionPressed.Left;

            if (direction == DirectionPressed.None)
            {
                Held = DirectionPressed.None;
                return false;
            }
            if (direction != Held)
            {
                Held = direction;
                TimeToRepeat = FirstRepeatDelay;
                return true;
            }
            TimeToRepeat -= DeltaTime;
            if (TimeToRepeat <= 0)
            {
                TimeToRepeat += RepeatDelay;
                return true;
            }
            return false;
        }
    }
}
