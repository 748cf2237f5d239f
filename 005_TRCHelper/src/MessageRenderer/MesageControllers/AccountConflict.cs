/*
 * Fills the renderer with a fixed account-conflict heading and body in English, not taken from the
 * text database, and supplies no buttons. With no buttons, the button manager never returns an
 * index. UpdateAccountConflict leaves MessageIsActive untouched, so nothing here closes the
 * message.
 */
using System.Collections.Generic;
using GalvoVio;
using TRC_Helper.MessageRenderer;
using Microsoft.Xna.Framework.Input;
using GalvoVio.Input;
using TRC_Helper.TextDB;

namespace TRC_Helper.MessageRenderer.MesageControllers
{
    class AccountConflict
    {

        public AccountConflict(Message_Renderer messageRenderer, SpringFont gameFont)
        {
            string heading = "ACCOUNT CONFLICT";

            string body = "WE ARE TRYING TO RESOLVE AN ISSUE WITH YOUR ACCOUNT, THIS IS NORMALLY HANDLED AUTOMATICALLY. IN THIS CASE THERE IS AN ISSUE WITH OUR SERVER, PLEASE EXIT THE GAME AND TRY AGAIN LATER.~~IF THIS ISSUE PERSISTS PLEASE CONTACT US.";

            messageRenderer.textrenderer = new MessageTextRender(heading, body, gameFont);

            List<string> strings = new List<string>();

            messageRenderer.buttonmanager.AddButtons(strings);
        }

        public void UpdateAccountConflict(ref bool MessageIsActive, int buttonPressed)
        {
        }
    }
}
