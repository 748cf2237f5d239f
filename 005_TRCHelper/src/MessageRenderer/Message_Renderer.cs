/*
 * Runs the active modal message. Each Activate call resets exitResult, starts a fresh screen fade,
 * sets IsActive and builds a MessageLogicController, which fills textrenderer and the buttons.
 * UpdateMessageRenderer then advances the fade, polls the buttons and hands the result to the
 * controller, which may clear IsActive. DrawMessageRenderer needs an activation first, because
 * screenfade and textrenderer are created only then.
 */
using TRC_Helper.MessageRenderer.Buttons;
using GalvoVio;
using Microsoft.Xna.Framework.Graphics;
using TRC_Helper.BusyMessages;
using GalvoVio.Input;
using TRC_Helper.MessageRenderer;
namespace TRC_Helper.MessageRenderer
{
    public class Message_Renderer
    {

        /// <summary>
        /// Static, so it is shared by every renderer instance. It is reset to None on each
        /// activation.
        /// </summary>
        internal static ExitResult exitResult = ExitResult.None;

        private ScreenFade screenfade;
        public bool IsActive;
        

        private MessageLogicController messagecontroller;
        internal ButtonManager buttonmanager;
        internal MessageTextRender textrenderer;


        public Message_Renderer()
        {
            buttonmanager = new ButtonManager();

        }

        public void ActivateMessageRenderer(MessageType messagetype, SpringFont gamefont)
        {
            exitResult = ExitResult.None;
            StartMessage();
            messagecontroller = new MessageLogicController(messagetype, this, gamefont);
        }

        public void ActivateMessageRenderer_ControllerDisconnect(MessageType messagetype,int PlayerThatDisconnected, SpringFont gamefont)
        {
            exitResult = ExitResult.None;
            StartMessage();
            messagecontroller = new MessageLogicController(messagetype, this, gamefont, PlayerThatDisconnected);
        }

        public void ActivateMessageRenderer_TextBlock(MessageType messagetype,  SpringFont gamefont, string Heading, string Body)
        {
            exitResult = ExitResult.None;
            StartMessage();
            messagecontroller = new MessageLogicController(messagetype, this, gamefont,  Body: Body, Heading:Heading);
        }

        private void StartMessage()
        {
            screenfade = new ScreenFade(TRC_Main.WhitePixelRectangle, false);
            screenfade.SetAlpha(false, 0.2f, startAlpha: 0);
            IsActive = true;
        }

        public bool UpdateMessageRenderer(float DeltaTime)
        {
            if (IsActive == false) {  return false; }

            screenfade.UpdateScreenFade(DeltaTime);
            int buttonpressed = buttonmanager.UpdateTRCButton(DeltaTime);
            // IsActive is passed by reference so the message controller can close the message
            // directly.
            messagecontroller.UpdateMessageLogicController(ref IsActive, buttonpressed);

            return IsActive;
        }

        public void DrawMessageRenderer(SpringFont gamefont, Texture2D SpriteSheet,SpriteBatch TopLayerSpriteBatch)
        {
            screenfade.DrawFade(TopLayerSpriteBatch, SpriteSheet);
            textrenderer.DrawMessageTextRender(gamefont, TopLayerSpriteBatch);
            buttonmanager.DrawTRCButton(SpriteSheet, TopLayerSpriteBatch, gamefont);

        }
    }
}
