/*
 * ControllerAnimationInfo precomputes the sprite-sheet rectangles for one stick movement, laid out
 * as a row of equal cells. It maps a frame index, plus the include-centre and skip-first flags, to
 * one rectangle. ControllerJoysticData keeps a static cache of these, indexed by size slot,
 * controller slot and movement. The first request for a style and controller pair fills a whole
 * table with one of the Create methods. Callers use GetFramcount to size the loop and GetRect to
 * fetch each frame, passing the flags that ControllerAnim chose.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
namespace TRC_Helper.ControllerUI
{
    public class ControllerAnimationInfo
    {
        Rectangle CentreRect;
        Rectangle StartingRect;
        int Frames;
        /// <summary>
        /// When true, successive cells step leftward from StartingRect instead of rightward.
        /// </summary>
        bool PlaysBackwards;
        /// <summary>
        /// Set only for the four Centre_ movements. It decides whether GetRect puts the centre
        /// frame before the row or after it.
        /// </summary>
        bool CentreisAtStart;

        Rectangle[] rects;

        public ControllerAnimationInfo(JoystickMovementPos joystickmovement, Rectangle _StartingRectangle, Rectangle _CentreRect, int _Frames, bool _PlaysBackwards = false)
        {
            if (joystickmovement == JoystickMovementPos.Centre_Left || joystickmovement == JoystickMovementPos.Centre_Down || joystickmovement == JoystickMovementPos.Centre_Right || joystickmovement == JoystickMovementPos.Centre_Up)
            {
                CentreisAtStart = true;
            }
            Frames = _Frames;
            CentreRect = _CentreRect;
            StartingRect = _StartingRectangle;
            PlaysBackwards = _PlaysBackwards;

            rects = new Rectangle[Frames];
            int negator = 1; //1 is add, -1 is subtract
            if (PlaysBackwards == true) negator = -1;

            for (int i = 0;  i < Frames; ++i)
            {
                // Cells are one pixel apart. Example: X 20 and width 19 give X 20, 40, 60 going
                // forward. Starting at 60 and going backward gives 60, 40, 20, the same cells in
                // reverse.
                rects[i] = new Rectangle(StartingRect.X + (i*negator*(1+StartingRect.Width)), StartingRect.Y, StartingRect.Width, StartingRect.Height);
            }

        }
       
        /// <summary>
        /// Example: 3 frames with the centre included and the first frame skipped gives 3 + 1 - 1 =
        /// 3.
        /// </summary>
        public int GetFramcount(bool IncludeCentre, bool SkipFirstFrame)
        {
            int i = Frames;
            if (IncludeCentre == true) i++;
            if (SkipFirstFrame == true) i--;
            return i;
        }

        /// <summary>
        /// Valid indexes run from 0 to GetFramcount - 1. Example: Up_Centre with 3 frames, centre
        /// included and first frame skipped: index 0 gives rects[1], index 1 gives rects[2], and
        /// index 2 equals Frames - 1, so it gives the centre.
        /// </summary>
        public Rectangle GetRect(int FrameToGet, bool IncludeCentre, bool SkipFirstFrame)
        {
            if (IncludeCentre == true)
            {
                if (CentreisAtStart == true)
                {
                    // With the centre at the start, index 0 becomes -1 and returns the centre.
                    // Every other index shifts down by one into the row.
                    FrameToGet--;
                    if (FrameToGet < 0)
                    {
                        return CentreRect;
                    }
                }
                else
                {
                    if (FrameToGet == Frames) { return CentreRect; }


                    // Skipping removes one cell from the row, so the centre frame moves up from
                    // index Frames to Frames - 1.
                    if (SkipFirstFrame == true && FrameToGet == Frames - 1) return CentreRect;
                }
            }
            // Shifts past rects[0] so the first cell is never shown.
            if (SkipFirstFrame == true) FrameToGet++;

            return rects[FrameToGet];
        }
    }


    

    public class ControllerJoysticData
    {
        /// <summary>
        /// The dimensions are size slot, controller slot and movement index. Slot [0,1] is the
        /// small set shared by every controller type, [2,1] is the large Xbox/X360 set, and [2,0]
        /// is the large Switch set. Movement values must stay below 11.
        /// </summary>
        static ControllerAnimationInfo[,,] All_Animators;

        /// <summary>
        /// Frames is always set to 4, whatever the table holds. Returns null for any style and
        /// controller pair not handled below. A non-null entry at movement index 0 is taken as
        /// proof that the whole table was built.
        /// </summary>
        public static ControllerAnimationInfo GetAnimationForStick(ButtonStyle buttonnStyle, ControllerType controllertype, JoystickMovementPos movement, out int Frames)
        {
            if (All_Animators == null)
            {
                All_Animators = new ControllerAnimationInfo[3, 4, 11];
            }

            Frames = 4;
            switch (controllertype)
            {
                case ControllerType.X360:
                    {
                        switch (buttonnStyle)
                        {

                            // Large_FlatShaded and SuperLarge read the same table.
                            case ButtonStyle.Large_FlatShaded:
                                {
                                    if (All_Animators[2, 1, 0] == null)
                                    {
                                        CreateXboxSuperLarge();
                                    }

                                    return All_Animators[2, 1, (int)movement];
                                }
                            case ButtonStyle.SuperLarge:
                                {
                                    if (All_Animators[2, 1, 0] == null)
                                    {

                                        CreateXboxSuperLarge();
                                    }

                                    return All_Animators[2, 1, (int)movement];

                                }
                            case ButtonStyle.SuperSmall:
                                {
                                    if (All_Animators[0, 1, 0] == null)
                                    {
                                        CreateSmallJoystick();

                                    }
                                    return All_Animators[0, 1, (int)movement];
                                }
                        }
                        break;
                    }
                case ControllerType.Switch:
                    {
                        switch (buttonnStyle)
                        {
                            case ButtonStyle.Large_FlatShaded:
                                {
                                    if (All_Animators[2, 0, 0] == null)
                                    {
                                        CreateSwitchSuperLarge();
                                    }
                                    return All_Animators[2, 0, (int)movement];
                                }
                            case ButtonStyle.SuperLarge:
                                {
                                    if (All_Animators[2, 0, 0] == null)
                                    {
                                        CreateSwitchSuperLarge();
                                    }
                                    return All_Animators[2, 0, (int)movement];


                                }
                            // Switch SuperSmall uses the shared small table in slot [0,1].
                            case ButtonStyle.SuperSmall:
                                {
                                    if (All_Animators[0, 1, 0] == null)
                                    {
                                        CreateSmallJoystick();
                                    }
                                    return All_Animators[0, 1, (int)movement];
                                }
                        }
                        break;
                    }
                case ControllerType.XBox:
                    {
                        if (All_Animators[(int)controllertype, (int)controllertype, 0] == null)
                        {
                            switch (buttonnStyle)
                            {
                                // The style branches match X360 and read the same tables.
                                case ButtonStyle.Large_FlatShaded:
                                    {
                                        if (All_Animators[2, 1, 0] == null)
                                        {
                                            CreateXboxSuperLarge();
                                          
                                        }

                                        return All_Animators[2, 1, (int)movement];
                                    }
                                case ButtonStyle.SuperLarge:
                                    {
                                        if (All_Animators[2, 1, 0] == null)
                                        {
                                            CreateXboxSuperLarge();
                                          
                                        }

                                        return All_Animators[2, 1, (int)movement];

                                    }
                                case ButtonStyle.SuperSmall:
                                    {
                                        if (All_Animators[0, 1, 0] == null)
                                        {
                                            CreateSmallJoystick();
                                          
                                        }
                                        return All_Animators[0, 1, (int)movement];
                                    }
                            }
                        }
                        break;
                    }

            }
            return null;
        }


        /// <summary>
        /// Fills slot [0,1] from the row at y 142, in 19×20 cells. Centre is a single cell that is
        /// also its own centre. Each movement into a direction runs three cells forward. Its return
        /// to centre runs the same three cells backward from the last one; for example, Centre_Up
        /// uses 20, 40, 60 and Up_Centre uses 60, 40, 20.
        /// </summary>
        static void CreateSmallJoystick()
        {
            Rectangle CentreFrame = new Rectangle(0, 142, 19, 20);
            All_Animators[0, 1, (int)JoystickMovementPos.Centre] = new ControllerAnimationInfo(JoystickMovementPos.Centre, CentreFrame, CentreFrame, 1, false);

            All_Animators[0, 1, (int)JoystickMovementPos.Centre_Up] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Up, new Rectangle(20, 142, 19, 20), CentreFrame, 3, false);
            All_Animators[0, 1, (int)JoystickMovementPos.Centre_Left] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Left, new Rectangle(140, 142, 19, 20), CentreFrame, 3, false);
            All_Animators[0, 1, (int)JoystickMovementPos.Centre_Right] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Right, new Rectangle(200, 142, 19, 20), CentreFrame, 3, false);
            All_Animators[0, 1, (int)JoystickMovementPos.Centre_Down] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Up, new Rectangle(80, 142, 19, 20), CentreFrame, 3, false);

            All_Animators[0, 1, (int)JoystickMovementPos.Up_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Up_Centre, new Rectangle(60, 142, 19, 20), CentreFrame, 3, true);
            All_Animators[0, 1, (int)JoystickMovementPos.Left_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Left_Centre, new Rectangle(180, 142, 19, 20), CentreFrame, 3, true);
            All_Animators[0, 1, (int)JoystickMovementPos.Right_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Right_Centre, new Rectangle(240, 142, 19, 20), CentreFrame, 3, true);
            All_Animators[0, 1, (int)JoystickMovementPos.Down_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Down_Centre, new Rectangle(120, 142, 19, 20), CentreFrame, 3, true);
        }


        /// <summary>
        /// Uses the same cell coordinates as the small table but stores them in slot [2,1].
        /// </summary>
        static void CreateXboxSuperLarge()
        {
            Rectangle CentreFrame = new Rectangle(0, 142, 19, 20);
            All_Animators[2, 1, (int)JoystickMovementPos.Centre] = new ControllerAnimationInfo(JoystickMovementPos.Centre, CentreFrame, CentreFrame, 1, false);

            All_Animators[2, 1, (int)JoystickMovementPos.Centre_Up] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Up, new Rectangle(20, 142, 19, 20), CentreFrame, 3, false);
            All_Animators[2, 1, (int)JoystickMovementPos.Centre_Left] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Left, new Rectangle(140, 142, 19, 20), CentreFrame, 3, false);
            All_Animators[2, 1, (int)JoystickMovementPos.Centre_Right] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Right, new Rectangle(200, 142, 19, 20), CentreFrame, 3, false);
            All_Animators[2, 1, (int)JoystickMovementPos.Centre_Down] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Down, new Rectangle(80, 142, 19, 20), CentreFrame, 3, false);

            All_Animators[2, 1, (int)JoystickMovementPos.Up_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Up_Centre, new Rectangle(60, 142, 19, 20), CentreFrame, 3, true);
            All_Animators[2, 1, (int)JoystickMovementPos.Left_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Left_Centre, new Rectangle(180, 142, 19, 20), CentreFrame, 3, true);
            All_Animators[2, 1, (int)JoystickMovementPos.Right_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Right_Centre, new Rectangle(240, 142, 19, 20), CentreFrame, 3, true);
            All_Animators[2, 1, (int)JoystickMovementPos.Down_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Down_Centre, new Rectangle(120, 142, 19, 20), CentreFrame, 3, true);
        }

        /// <summary>
        /// Fills slot [2,0] from the row at y 164, in 59×65 cells, with two frames per movement.
        /// The direction varies per movement. Example: Centre_Up starts at 60 going backward,
        /// giving 60 and 0, while Up_Centre starts at 0 going forward, giving 0 and 60.
        /// </summary>
        static void CreateSwitchSuperLarge()
        {
            Rectangle CentreFrame = new Rectangle(120, 164, 59, 65);
            All_Animators[2, 0, (int)JoystickMovementPos.Centre] = new ControllerAnimationInfo(JoystickMovementPos.Centre, CentreFrame, CentreFrame, 1, false);

            All_Animators[2, 0, (int)JoystickMovementPos.Centre_Up] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Up, new Rectangle(60, 164, 59, 65), CentreFrame, 2, true);
            All_Animators[2, 0, (int)JoystickMovementPos.Centre_Left] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Left, new Rectangle(360, 164, 59, 65), CentreFrame, 2, false);
            All_Animators[2, 0, (int)JoystickMovementPos.Centre_Right] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Right, new Rectangle(481, 164, 59, 65), CentreFrame, 2, false);
            All_Animators[2, 0, (int)JoystickMovementPos.Centre_Down] = new ControllerAnimationInfo(JoystickMovementPos.Centre_Down, new Rectangle(180, 164, 59, 65), CentreFrame, 2, false);

            All_Animators[2, 0, (int)JoystickMovementPos.Up_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Up_Centre, new Rectangle(0, 164, 59, 65), CentreFrame, 2, false);
            All_Animators[2, 0, (int)JoystickMovementPos.Left_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Left_Centre, new Rectangle(420, 164, 59, 65), CentreFrame, 2, true);
            All_Animators[2, 0, (int)JoystickMovementPos.Right_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Right_Centre, new Rectangle(541, 164, 59, 65), CentreFrame, 2, true);
            All_Animators[2, 0, (int)JoystickMovementPos.Down_Centre] = new ControllerAnimationInfo(JoystickMovementPos.Down_Centre, new Rectangle(240, 164, 59, 65), CentreFrame, 2, true);
        }

    }
}
