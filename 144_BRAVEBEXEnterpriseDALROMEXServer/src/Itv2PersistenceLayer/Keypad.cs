/*
 * Reads and writes Itv2IntrusionKeypad records through the shared ClientServerConnection. Lookups
 * query by panel ID and keypad number, and CreateKeypad persists a new keypad only when that pair
 * is not found. Each Set method passes one named property and its value to UpdateKeypad, which
 * hands them to ObjectHelper.UpdateObject keyed by the keypad's ObjectKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer
{
    public class Keypad
    {
        private readonly object _objectLock = new object();

        /// <summary>
        /// prop and args are parallel arrays, so the name at each index in prop is paired with the
        /// value at the same index in args; every setter here passes one-element arrays.
        /// </summary>
        internal void UpdateKeypad(Itv2IntrusionKeypad keypad, string[] prop, object[] args)
        {
            ObjectHelper.UpdateObject(keypad.ObjectKey, prop, args);
        }


        /// <summary>
        /// Saves the image file information recieved from the keypad
        /// </summary>
        /// <param name="keypad"></param>
        /// <param name="imageFileInfo"></param>
        internal void SetImageFileInformation(Itv2IntrusionKeypad keypad, string imageFileInfo)
        {
            var props = new[] { "ImageFileInformation" };
            UpdateKeypad(keypad, props, new object[] { imageFileInfo });
        }


        internal void SetBootVersionInformation(Itv2IntrusionKeypad keypad, string bootVersionInfo)
        {
            var props = new[] { "BootVersion" };
            UpdateKeypad(keypad, props, new object[] { bootVersionInfo });
        }


        internal void SetLanguageVersionInformation(Itv2IntrusionKeypad keypad, string languageVersionInfo)
        {
            var props = new[] { "LanguageVersion" };
            UpdateKeypad(keypad, props, new object[] { languageVersionInfo });
        }


        internal Itv2IntrusionKeypad FindKeypadByKeypadNumberAndPanelObjectId(int keypadNumber, int panelId)
        {
                object[] parameters = { keypadNumber, panelId };
                // The placeholders are positional, so keypadNumber must come first and panelId
                // second to match the '?' marks; the as cast yields null if the returned object is
                // not an Itv2IntrusionKeypad.
                return ClientServerConnection.Instance.FindObject(typeof(Itv2IntrusionKeypad), "KeypadNumber = ? and PanelID = ?", parameters) as Itv2IntrusionKeypad;
        }

        internal List<Itv2IntrusionKeypad> FindKeypadByPanelObjectId(int panelId)
        {
            object[] parameters = { panelId };
            var keypads = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionKeypad), "PanelID = ?", parameters) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;
            // Returns null rather than an empty list when there is no collection or it is empty,
            // so callers must check for null; any item that is not an Itv2IntrusionKeypad becomes
            // a null entry.
            if ((keypads != null) && keypads.Any())
                return keypads.Select(k => k as Itv2IntrusionKeypad).ToList();
            return null;
        }

        internal void CreateKeypad(Itv2IntrusionPanel panel, int keypadNumber)
        {
                // An existing keypad with this number on this panel, found through the shared
                // provider's Keypad helper, means nothing is created, so a repeated call does not
                // add a second record.
                if (ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Keypad.FindKeypadByKeypadNumberAndPanelObjectId(keypadNumber, panel.ObjectID) == null) 
                {
                    var keypad = ClientServerConnection.Instance.CreateObject(typeof(Itv2IntrusionKeypad)) as Itv2IntrusionKeypad;

                    // If the server cannot create the object, the method returns without
                    // persisting or reporting anything.
                    if (keypad == null) 
                    {
                        return;
                    }

                    keypad.KeypadNumber = keypadNumber;
                    keypad.PanelID = panel.ObjectID;
                    
                    ClientServerConnection.Instance.PersistObject(keypad);                    
                }
        }

        internal void SetKeypadType(Itv2IntrusionKeypad keypad, string type)
        {
            var props = new[] { "Type" };
            UpdateKeypad(keypad, props, new object[] { type });
        }
    }
}
