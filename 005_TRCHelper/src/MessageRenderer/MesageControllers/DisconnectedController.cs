/*
 * Builds the controller-disconnected message, naming the player and offering a single quit button.
 * Each update closes the message with Resume once the pad in that slot reports connected again. A
 * button press closes it with Quit; that check runs second, so in the same frame Quit overrides
 * Resume.
 */
using System;
using System.Collections.Generic;
using GalvoVio;
using TRC_Helper.MessageRenderer;
using Microsoft.Xna.Framework.Input;
using GalvoVio.Input;
using TRC_Helper.TextDB;
using TRC_Helper.BusyMessages;

namespace TRC_Helper.MessageRenderer.MesageControllers
{
    class DisconnectedController
    {
        int PlayerWhoDisconnected;
       
        
        public DisconnectedController(int _PlayerWhoDisconnected, Message_Renderer messageRenderer,  SpringFont gamefont)
        {
            PlayerWhoDisconnected = _PlayerWhoDisconnected;
            // The slot is zero-based and the text is one-based. Example: slot 0 is shown as player
            // 1.
            string body = String.Format(GetText.getText(StringID.ControllerDisconnectBody), PlayerWhoDisconnected + 1);
           
            
            messageRenderer.textrenderer = new MessageTextRender(GetText.getText(StringID.ControllerDisconnectHeading), body.ToUpper(), gamefont);

            List<string> strings = new List<string>();
            strings.Add(GetText.getText(StringID.QuitGame));
            messageRenderer.buttonmanager.AddButtons(strings);

           
        }

        public void UpdateDisconnectedController(ref bool MessageIsActive,int ButtonPressed)
        {

            // GenericInput.GamePadStates is indexed by the stored slot number.
            if (GenericInput.GamePadStates[PlayerWhoDisconnected].IsConnected == true)
            {
                MessageIsActive = false;
                Message_Renderer.exitResult = ExitResult.Resume;
            }

            if (ButtonPressed > -1)
            {
                MessageIsActive = false;

                Message_Renderer.exitResult = ExitResult.Quit;

            }

            
        }


    }
}
