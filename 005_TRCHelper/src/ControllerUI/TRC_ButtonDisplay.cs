/*
 * Shows a controller button on a GameObject, either as one fixed icon or as a queue of
 * ControllerAnim steps, where each step is a button icon or a multi-frame stick movement.
 * SetAsStaticButton fixes one rectangle and stops updates. SetUpAnimation stores the list, and
 * DoAnim loads the step at ThisIndex. UpdateTRC_ButtonDisplay counts FrameTime down, advances
 * frames within a stick step, moves to the next step and wraps back to the first, stopping after
 * one pass when PlayOnlyOnce is set. Drawing happens only while IsActive, at Position plus the
 * caller's offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GalvoVio;
using System.Diagnostics;
using Input = GalvoVio.Input;

namespace TRC_Helper.ControllerUI
{
    //This draws a controller icon or joystick animation, either static or animated!If further animations are loaded, it will start playing the next one until all are complete


    public class TRC_ButtonDisplay : GameObject
    {

        /// <summary>
        /// Frame source for the current stick step. DoAnim sets it, and both the update loop and
        /// GetMaxSizeOfAnimation_AtScaleOne read it.
        /// </summary>
        ControllerAnimationInfo stickanimator;
        GameObject OverDrawObjectA;
        GameObject OverDrawObjectB;



        public Vector2 Position;

        /// <summary>
        /// Steps played in order, with ThisIndex pointing at the current one.
        /// </summary>
        List<ControllerAnim> animations;

        int ThisIndex;
        /// <summary>
        /// Equal to BaseScale from construction onward. Stick steps and static buttons copy it into
        /// the inherited scale, and SetScale changes only that inherited value.
        /// </summary>
        float Scale;

        /// <summary>
        /// Countdown for the current frame, reduced by DeltaTime on each update and refilled from
        /// the step's FrameTime.
        /// </summary>
        float FrameTimeRemaining;
        int AnimationFrames;
        int ThisFrame;

        /// <summary>
        /// When true, finishing the last step clears IsActive instead of looping.
        /// </summary>
        bool PlayOnlyOnce;
        public bool IsActive;
        /// <summary>
        /// Set by SetAsStaticButton and cleared by DoAnim. While it is true the update loop does
        /// nothing.
        /// </summary>
        bool IsStatic;
        float BaseScale;

        /// <summary>
        /// Colour passed to SetAllColours. CheckSwitch reapplies it for buttons that are not tinted
        /// with the controller colour, and it starts as Vector3.One.
        /// </summary>
        Vector3 OverrideColour;
        /// <summary>
        /// The display starts active with no animation list. SetUpAnimation or SetAsStaticButton
        /// must run before the first update, which otherwise reads animations.Count.
        /// </summary>
        public TRC_ButtonDisplay(float _Scale)
        {
            IsActive = true;
            BaseScale = _Scale;
            Scale = _Scale;
            OverrideColour = Vector3.One;

        }
        /// <summary>
        /// Remembers the colour so that CheckSwitch can restore it on buttons that are not tinted.
        /// </summary>
        public override void SetAllColours(Vector3 _OverrideColour)
        {
            OverrideColour = _OverrideColour;
            base.SetAllColours(OverrideColour);
        }

        /// <summary>
        /// Shows one button with the pressed variant requested (the true argument) and resets the
        /// inherited scale to Scale. For Switch it also applies the controller colour. IsStatic is
        /// set last, so any animation set up earlier stops advancing.
        /// </summary>
        public void SetAsStaticButton(ControllerType controllertype, ButtonStyle buttonstyle, ControllerButton controllerbutton, Input.Switch.SwitchControllerStatus switchcontrollerstatus = null)
        {
            IsActive = true;
            scale = Scale;
            DrawRect = ControllerButtonData.GetControllerIcon(controllertype, true, controllerbutton, buttonstyle, switchcontrollerstatus);

            if (controllertype == ControllerType.Switch)
            { 
            CheckSwitch(controllerbutton, switchcontrollerstatus);
            }
            SetDrawOriginToCentre();
            IsStatic = true;
        }
        public float GetScale()
        {
            return Scale;
        }

        /// <summary>
        /// Stores the alpha in fAlpha as well as passing it to the base, so that TargetAlpha and
        /// DrawTRC_ButtonDisplay use it.
        /// </summary>
        public void SetAlpha(float NewAlpha)
        {
            base.SetAlpha(NewAlpha);
            fAlpha = NewAlpha;

         if (OverDrawObjectA != null)
         {
         OverDrawObjectA.SetAlpha(NewAlpha);
        if (OverDrawObjectB != null)
        OverDrawObjectB.SetAlpha(NewAlpha);
         }
        }


        /// <summary>
        /// Any overdraw objects are deactivated first. With a status, buttons that
        /// ShouldThisControllerButtonBeColoured accepts take the status's first main colour, and
        /// others take OverrideColour. Without a status, OverrideColour is used.
        /// </summary>
        void CheckSwitch(ControllerButton controllerbutton, Input.Switch.SwitchControllerStatus switchcontrollerstatus)
        {
            if (switchcontrollerstatus != null)
            {
                if (OverDrawObjectA != null)
                { 
                    OverDrawObjectA.bActive = false;
                    if (OverDrawObjectB != null)
                        OverDrawObjectB.bActive = false;
                }
                int iHow = Input.Switch.SwitchControllerConfig.HowManyPiecesHasThisConfig(switchcontrollerstatus);

                if (Input.Switch.SwitchControllerConfig.ShouldThisControllerButtonBeColoured(controllerbutton))
                {
                    SetAllColoursfromBytes(switchcontrollerstatus.firstMainR, switchcontrollerstatus.firstMainG, switchcontrollerstatus.firstMainB);
                }
                else
                    SetAllColours(OverrideColour);


            }
            else
                SetAllColours(OverrideColour);
        }
        /// <summary>
        /// _animations must hold at least one step, because DoAnim indexes it at 0 straight away.
        /// The list is kept by reference, so later changes to it affect playback.
        /// </summary>
        public void SetUpAnimation(List<ControllerAnim> _animations)
        {
            ThisIndex = 0;
            animations = _animations;

            DoAnim();
        }
        public void SetPlayOnlyOnce(bool _PlayOnlyOnce = true)
        {
            PlayOnlyOnce = _PlayOnlyOnce;
        }
        /// <summary>
        /// This also reactivates a display that PlayOnlyOnce switched off, but SetUpAnimation must
        /// have run first so that animations is set.
        /// </summary>
        public void RestartAnimation()
        {
            ThisIndex = 0;
            IsActive = true;
            DoAnim();
        }
        /// <summary>
        /// Loads step ThisIndex. A button step takes its icon rectangle, one frame and a scale of
        /// BaseScale times ScaleMultiplier, and with ControllerButton.None it keeps the previous
        /// DrawRect. A stick step gets its animator and frame count and starts on frame 0 at Scale.
        /// Both kinds then recentre the origin and restart the countdown.
        /// </summary>
        void DoAnim()
        {
            ThisFrame = 0;
            // An animation set up on a display that was static plays in the update loop from now on.
            IsStatic = false;


            if (animations[ThisIndex].IsButtonNotStick == true)
            {
                if (animations[ThisIndex].controllerbutton != ControllerButton.None)
                {
                    DrawRect = ControllerButtonData.GetControllerIcon(animations[ThisIndex].controllertype, animations[ThisIndex].IsPressed, animations[ThisIndex].controllerbutton, animations[ThisIndex].buttonstyle, animations[ThisIndex].switchcontrollerstatus);
                }
                AnimationFrames = 1;
                scale = BaseScale * animations[ThisIndex].ScaleMultiplier;
            }
            else
            {
                // The out frame count is overwritten on the next line by the count that accounts
                // for IncludeCentrePoint and SkipFirstFrame.
                stickanimator = ControllerJoysticData.GetAnimationForStick(animations[ThisIndex].buttonstyle, animations[ThisIndex].controllertype, animations[ThisIndex].joystickmovement, out AnimationFrames);
                AnimationFrames = stickanimator.GetFramcount(animations[ThisIndex].IncludeCentrePoint, animations[ThisIndex].SkipFirstFrame);
                DrawRect = stickanimator.GetRect(0, animations[ThisIndex].IncludeCentrePoint, animations[ThisIndex].SkipFirstFrame);
                scale = Scale;
            }
            SetDrawOriginToCentre();
            FrameTimeRemaining = animations[ThisIndex].FrameTime;
        }

        /// <summary>
        /// Scans every step and keeps the largest width and height, comparing button sizes after
        /// applying their ScaleMultiplier.
        /// </summary>
        public Vector2 GetMaxSizeOfAnimation_AtScaleOne()
        {
            Vector2 Final = new Vector2();

            float thisscale = 1;

            for (int i = 0; i<animations.Count; i++)
            {
                thisscale = 1;
                Rectangle rect = new Rectangle(0, 0, 0, 0);
                if (animations[i].IsButtonNotStick == true)
                {
                    rect = ControllerButtonData.GetControllerIcon(animations[i].controllertype, animations[i].IsPressed, animations[i].controllerbutton, animations[i].buttonstyle, animations[i].switchcontrollerstatus);
                    thisscale = animations[i].ScaleMultiplier;
                }
                else
                {
                   rect = stickanimator.GetRect(0, animations[i].IncludeCentrePoint, animations[i].SkipFirstFrame);
                }

                if (rect.Width * thisscale > Final.X)
                    Final.X = rect.Width;
                if (rect.Height * thisscale > Final.Y)
                    Final.Y = rect.Height;
            }
            return Final;
        }
        /// <summary>
        /// Worked example: a stick step with 4 frames and FrameTime 0.1 shows frames 0 to 3 for
        /// about 0.1 each. When the countdown drops below zero on frame 3, ThisFrame becomes 4,
        /// which equals AnimationFrames, so DoAnim loads the next step, wrapping ThisIndex to 0
        /// after the last one.
        /// </summary>
        public void UpdateTRC_ButtonDisplay(float DeltaTime)
        {

            if (IsActive == true && IsStatic == false)
            {
                // A single step with a single frame has nothing to advance, so its countdown is
                // never run.
                if (animations.Count > 1 || AnimationFrames>1)
                { 
                FrameTimeRemaining -= DeltaTime;
                if (FrameTimeRemaining < 0)
                {
                    ThisFrame++;
                    if (ThisFrame >= AnimationFrames)
                    {
                        ThisIndex++;
                        if (ThisIndex >= animations.Count)
                        {
                            ThisIndex = 0;
                            if (PlayOnlyOnce == true)
                            {
                                IsActive = false;
                            }
                        }
                        DoAnim();
                    }
                    else
                    {
                            // Only stick steps reach this branch, because button steps have one
                            // frame and ThisFrame reaching 1 always moves on to the next step.
                            DrawRect = stickanimator.GetRect(ThisFrame, animations[ThisIndex].IncludeCentrePoint, animations[ThisIndex].SkipFirstFrame);
                        FrameTimeRemaining = animations[ThisIndex].FrameTime;
                    }
                }
            }
        }
        }
        /// <summary>
        /// Checks the point against the object at vLocation shifted by Offset and Position, using
        /// the current inherited scale and the DrawRect size.
        /// </summary>
        public bool CheckCollision(Vector2 TouchPoint, Vector2 Offset)
        {
            //easy way to just check full square
            return MathStuff.CheckPointCollision(true, vLocation + Offset + Position, scale, DrawRect.Width, DrawRect.Height, TouchPoint);
        }

        public void SetScale(float _Scale)
        {
            scale = _Scale;
        }
        /// <summary>
        /// Returns the alpha last given to SetAlpha, which DrawTRC_ButtonDisplay multiplies by
        /// AlphaMult.
        /// </summary>
        public float TargetAlpha()
        {
            return fAlpha;
        }

        /// <summary>
        /// Nothing is drawn while IsActive is false, for example after a PlayOnlyOnce animation
        /// finishes. AlphaMult scales fAlpha for this draw only, so fAlpha 0.8 with AlphaMult 0.5
        /// draws at 0.4.
        /// </summary>
        public void DrawTRC_ButtonDisplay(SpriteBatch spritebatch, Texture2D TRC_SpriteSHeet, Vector2 Offset, float AlphaMult = 1)
        {

            if(IsActive == true)
                Draw(spritebatch, TRC_SpriteSHeet, Offset + Position, fAlpha*AlphaMult);
        }
        /// <summary>
        /// Overwrites vLocation with Offset before calling the inherited overload. The offset
        /// therefore persists and also affects later CheckCollision calls.
        /// </summary>
        public void WorldOffsetDraw(SpriteBatch spritebatch, Texture2D TRC_SpriteSHeet, Vector2 Offset)
        {
            if (IsActive == true)
            { 
            vLocation = Offset;
            WorldOffsetDraw(spritebatch, TRC_SpriteSHeet);
            }
        }
    }
}
