/*
 * Shows a heading and body, both converted to upper case, with a single OK button. Any button
 * result, from a pad confirm or a touch, closes the message with Resume.
 */
using System;
using System.Collections.Generic;
using GalvoVio;
using TRC_Helper.MessageRenderer;
using Microsoft.Xna.Framework.Input;
using GalvoVio.Input;
using TRC_Helper.TextDB;

namespace TRC_Helper.MessageRenderer.MesageControllers
{
    class MessageBlock_ContinueBtn
    {

        /// <summary>
        /// The body text comes before the heading in the parameter list.
        /// </summary>
        public MessageBlock_ContinueBtn(Message_Renderer messageRenderer, SpringFont gamefont, string Txt, string Heading)
        {
            string body = Txt;

            messageRenderer.textrenderer = new MessageTextRender(Heading.ToUpper(), body.ToUpper(), gamefont);

            List<string> strings = new List<string>();
            strings.Add(GetText.getText(StringID.OK));

            messageRenderer.buttonmanager.AddButtons(strings);
        }

        public void UpdateMessageBlock_ContinueBtn(ref bool MessageIsActive, int ButtonPressed)
        {
            
            if (ButtonPressed > -1)
            {
                MessageIsActive = false; 
                Message_Renderer.exitResult = ExitResult.Resume;
            }
        }

    }
}
