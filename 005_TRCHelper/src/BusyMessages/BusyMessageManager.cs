/*
 * Connects the controller-disconnect check to the message renderer.
 * SetControllerDisconnecteWarnings creates the check on first use, configures it with the player
 * slots and raises flag 0. While that flag is up, each UpdateBusyMessageManager call polls the
 * check and opens the controller-disconnected message for the first slot found disconnected.
 */
using System.Collections.Generic;
using TRC_Helper.MessageRenderer;
using GalvoVio;
namespace TRC_Helper.BusyMessages
{
    public class BusyMessageManager
    {
        /// <summary>
        /// One flag per kind of busy message. Slot 0 is the controller-disconnect check and is the
        /// only slot.
        /// </summary>
        bool[] messagesToCheck;
        BusyControllerCheck busycontrollercheck;
        public BusyMessageManager() 
        {
            messagesToCheck = new bool[1];
        }

        public void SetControllerDisconnecteWarnings(List<int> PlayersToCheckFor)
        {
            if (busycontrollercheck == null) busycontrollercheck = new BusyControllerCheck();
            busycontrollercheck.SetUpBusyControllerCheck(PlayersToCheckFor);
            messagesToCheck[0]= true;
        }

        public void DeactvateBusyControllerCheck()
        {
            if (busycontrollercheck != null)
            {
                busycontrollercheck.DeactivateBusyControllerCheck();
            }
            messagesToCheck[0] = false;
        }

        public void UpdateBusyMessageManager(Message_Renderer messagemanager, SpringFont gamefont)
        {
            if (messagesToCheck[0] == true)
            {
                // Flag 0 is raised only by SetControllerDisconnecteWarnings, which also creates
                // busycontrollercheck, so the check exists here.
                int i  = busycontrollercheck.UpdateBusyControllerCheck();
                if (i > -1) messagemanager.ActivateMessageRenderer_ControllerDisconnect(MessageRenderer.MessageType.ControllerDisconnected, i, gamefont);
            }
        
        }
    }
}
