/*
 * Opens one keypad window per intrusion panel, keyed by the panel's ObjectID, and reuses a window
 * that is already open for that panel. A window enters the static map when it is created, and its
 * Closed handler removes it, so a later call for the same panel builds a fresh window. The
 * overload taking a type name and callback skips the map and opens a new keypad on every call.
 */
using System;
using System.Collections.Generic;



using BRAVEBEX.Intrusion.Common.Interfaces;
using BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace CommonUtilityClasses
{
    public static class VirtualKeypadCreator
    {
        /// <summary>
        /// Created lazily by ShowKeyPad. The Closed handler can rely on it because only windows
        /// added after its creation subscribe.
        /// </summary>
        private static Dictionary<int, VirtualKeypad> map;

        public static void ShowKeyPad(IntrusionPanel keypad)
         {
            if (map == null)
            {
                map = new Dictionary<int, VirtualKeypad>();
            }
            Integrations.Helpers.VirtualKeypads.VirtualKeypad virtualKeypad = new Integrations.Helpers.VirtualKeypads.VirtualKeypad(keypad);
            // If creating the helper fails, nothing is shown and the map is left unchanged.
            if (virtualKeypad.IsKyepadCreationSuccessfull)
            {
                VirtualKeypad window;
                if (!map.ContainsKey(keypad.ObjectID))
                {
                    window = new VirtualKeypad(virtualKeypad) { PanelObjectId = keypad.ObjectID };
                    window.Closed += new EventHandler(CtrlOnKeypadClosed);
                    map.Add(keypad.ObjectID, window);
                }
                // Read after the branch, so both a new window and an existing one take the same
                // path.
                window = map[keypad.ObjectID];
                // Show alone does not undo minimizing, so the window state is restored first.
                if (window.WindowState == System.Windows.WindowState.Minimized)
                {
                    window.WindowState = System.Windows.WindowState.Normal;
                }
                window.Show();
            }
        }

        /// <summary>
        /// The form the Galaxy CrossFire client (047) calls: the panel as a light copy, named by its
        /// type; opens the Galaxy keypad (033) for the panel, which calls closed with its ObjectID.
        /// </summary>
        public static void ShowKeyPad(string panelTypeName, CoreDSO panel, Action<int> closed)
        {
            new GalaxyVirtualKeyPad.Keypad(panelTypeName, panel, closed).Show();
        }

        private static void CtrlOnKeypadClosed(object sender, EventArgs eventArgs)
        {
            VirtualKeypad window = sender as VirtualKeypad;

            // Removes by the PanelObjectId set at construction, which matches the key used in
            // ShowKeyPad.
            if (window != null && map.ContainsKey(window.PanelObjectId))
            {
                map.Remove(window.PanelObjectId);
            }
        }
    }
}
