/*
 * Watches a set of gamepad slots for disconnection. SetUpBusyControllerCheck copies the slot
 * indexes and arms the check only when at least one is given. Each UpdateBusyControllerCheck call
 * then returns the first listed slot whose pad reports not connected, or -1 when the check is
 * disarmed or every listed pad is connected.
 */
using System.Collections.Generic;
using GalvoVio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
namespace TRC_Helper.BusyMessages 
{
    public class BusyControllerCheck
    {
        bool IsActive;
        List<int> ControllersToCheck;
        public BusyControllerCheck() 
        { 
        }

    

        public void SetUpBusyControllerCheck(List<int> ControllerIndexesToLookOutFor)
        {
            ControllersToCheck = new List<int>();
            // Copies the values one by one, so later changes to the caller's list do not alter
            // which slots are watched.
            for (int i = 0; i < ControllerIndexesToLookOutFor.Count; ++i) ControllersToCheck.Add(ControllerIndexesToLookOutFor[i]);
            if (ControllerIndexesToLookOutFor.Count > 0) { IsActive = true; }
            else { IsActive = false; }
        
        }

        public void DeactivateBusyControllerCheck() { IsActive = false; }

        public int UpdateBusyControllerCheck()
        {
            if (IsActive == true)
            {
                for (int i = 0; i < ControllersToCheck.Count; ++i)
                {
                    // Each stored int is cast straight to PlayerIndex, so only valid slot numbers
                    // should be passed in.
                    if (GamePad.GetState((PlayerIndex)ControllersToCheck[i]).IsConnected == false) { return ControllersToCheck[i]; }
                }
            }
            return -1;
        }

       
        
    }
}
