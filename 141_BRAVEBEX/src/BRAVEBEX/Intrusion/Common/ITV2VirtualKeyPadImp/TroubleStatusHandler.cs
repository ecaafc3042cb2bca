/*
 * Builds a list of images and text for the current troubles of one intrusion panel, and tells the
 * UI when to rebuild it. The constructor keeps the panel's data object and registers a change
 * callback for Itv2IntrusionPanel objects. Each callback raises UpdateUi with no data, and the
 * listener then reads Troubles. Troubles queries the panel again on every get and adds one entry
 * for each trouble field that is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.Interfaces;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp
{
    public class TroubleStatusHandler : ITroubleUiHandler
    {
        /// <summary>
        /// Panel record whose ObjectID selects which Itv2IntrusionPanel is looked up on each read
        /// of Troubles.
        /// </summary>
        private readonly DataServiceObject _dataServiceObject;

        public TroubleStatusHandler(DataServiceObject dataServiceObject)
        {
            _dataServiceObject = dataServiceObject;

            // The callback does not check which panel changed, so any matching object change
            // raises UpdateUi for this handler.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs).FullName,
                                                                   new[] { typeof(Itv2IntrusionPanel).FullName }, OnTimedEvent);
        }
        /// <summary>
        /// Raises UpdateUi with this handler as sender and empty arguments; nothing is cached here,
        /// so the next read of Troubles does the refresh.
        /// </summary>
        private void OnTimedEvent(object sender, EventArgs e)
        {
            if (UpdateUi != null)
            {
                UpdateUi(this, EventArgs.Empty);
            }
        }
        public Dictionary<ImageSource, string> Troubles
        {
            get
            {
                // int.Parse throws if the stored ObjectID does not print as an integer.
                var objectId = int.Parse(_dataServiceObject["ObjectID"].ToString());
                var args = new object[] { objectId };
                var dataServiceCollection =
                    ClientServerConnection.Instance.FindCollection(
                        typeof(Itv2IntrusionPanel), "ObjectID = ?",
                        args) as IDataServiceCollection;
                // Stays empty, not null, when the lookup returns no collection or its first item
                // is not a panel.
                var troubles = new Dictionary<ImageSource, string>();
                if (dataServiceCollection != null)
                {
                    var panel = dataServiceCollection[0] as Itv2IntrusionPanel;
                    if (panel != null)
                    {

                        // Each of the four trouble fields is checked the same way: an entry is
                        // added only when the value is neither None nor zero, and every entry uses
                        // the same panel trouble image.
                        if (panel.SensorTrouble != TroubleTypesEnum.None && panel.SensorTrouble != 0)
                        {
                            ImageSource troubleImage = new BitmapImage(new Uri(@"pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/Itv2PanelTrouble.jpg", UriKind.Absolute));
                            // The text reads "Panel <Name> has <value>", with the enum value
                            // printed by its ToString; for example, a panel named Lobby gives
                            // "Panel Lobby has " plus the enum's text.
                            troubles.Add(troubleImage, "Panel " + panel.Name + " has " + panel.SensorTrouble);
                        }

                        if (panel.SystemPeripheralTrouble != TroubleTypesEnum.None && panel.SystemPeripheralTrouble != 0)
                        {
                            ImageSource troubleImage = new BitmapImage(new Uri(@"pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/Itv2PanelTrouble.jpg",
                                                                UriKind.Absolute));
                            troubles.Add(troubleImage, "Panel " + panel.Name + " has " + panel.SystemPeripheralTrouble);
                        }

                        if (panel.SystemTrouble != TroubleTypesEnum.None && panel.SystemTrouble != 0)
                        {
                            ImageSource troubleImage = new BitmapImage(new Uri(@"pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/Itv2PanelTrouble.jpg",
                                                                UriKind.Absolute));
                            troubles.Add(troubleImage, "Panel " + panel.Name + " has " + panel.SystemTrouble);
                        }

                        if (panel.CommunicationTrouble != TroubleTypesEnum.None && panel.CommunicationTrouble != 0)
                        {
                            ImageSource troubleImage = new BitmapImage(new Uri(@"pack://application:,,,/BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad;component/Images/Itv2PanelTrouble.jpg",
                                                                UriKind.Absolute));
                            troubles.Add(troubleImage, "Panel " + panel.Name + " has " + panel.CommunicationTrouble);
                        }
                    }
                   
                }
                return troubles;
            }
        }

        public event EventHandler UpdateUi;

       
    }
}
