/*
 * A WPF window that saves a panel's current configuration as a stored export template, using the
 * panel data-service object passed to its constructor. Only that constructor keeps the panel and
 * registers an export-event callback; the default constructor does neither. The registered handler
 * ignores every notification, and closing the form unregisters it. The Create button checks the
 * template name, builds a serialized panel from the panel's ObjectID and its late-to-open
 * schedule, turns that into XML, and persists it with the name and the device ID. Any exception
 * along that path is shown in an error box and the form stays open.
 */
using System;
using System.Windows;
using System.ComponentModel;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace IntrusionPanelAddin
{
    public partial class ExportOperationForm
    {
        /// <summary>
        /// Panel whose data is exported; every value read from it goes through its string indexer
        /// and is then parsed.
        /// </summary>
        private readonly DataServiceObject dsoPoint;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ExportOperationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dsoPoint">Selected Panel</param>
        public ExportOperationForm(DataServiceObject dsoPoint)
        {
            InitializeComponent();
            this.dsoPoint = dsoPoint;
            RegisterObjectKeyClientCallback();
            // The attached Loaded handler is empty, so loading the form does no work.
            Loaded += OutputOperationFormLoaded;
        }

        private void OutputOperationFormLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Register object key to receive the notification
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            // Subscribes to the export event type, filtered on the panel's type name, with a
            // handler that does nothing.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.Itv2ExportEventArgs), new[] { dsoPoint.TypeFullName }, DoNothingMethod, NotificationReturn.Object);
        }

        /// <summary>
        /// Unregister object key to receive the notification
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            // Passes the same handler method as the registration so the pair matches.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.Itv2ExportEventArgs), DoNothingMethod);
        }

        /// <summary>
        /// Event Handler method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoNothingMethod(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ClientCallback on closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportOperationForm_OnClosing(object sender, CancelEventArgs e)
        {
            UnRegisterObjectKeyClientCallback();
        }

        /// <summary>
        /// Create the Template for Export the data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCreateClick(object sender, RoutedEventArgs e)
        {

            // Only null or "" is rejected, so a name of spaces passes on to the export.
            if (string.IsNullOrEmpty(txtTemplateName.Text))
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2TemplateNameCannotBeEmpty"),
                    ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                // Returning here leaves the form open so the user can enter a name.
                return;
            }

            try
            {
                //
                // Create the serialized data
                //
                var exportController = new BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.ImportExportController();
                // A non-numeric ObjectID throws FormatException, which the catch below shows as an
                // error box.
                var panel = exportController.GetSerializedObject((int.Parse(dsoPoint["ObjectID"].ToString())),GetLateToOpenControl(dsoPoint));

                //
                // Convert the serialized data to an xml string
                //
                var xmlSerializer = new BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Itv2XmlSerializer();
                var exportedData = xmlSerializer.Serialize(panel);

                //
                // Save the Template
                //
                var exportObject = ClientServerConnection.Instance.CreateObject(typeof(BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2ExportObject)) as BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2ExportObject;
                if (exportObject != null)
                {
                    // The timestamp uses the current culture's default DateTime format, so "Main"
                    // becomes "Main_" followed by the local date and time.
                    exportObject.Name = txtTemplateName.Text + "_" + DateTime.Now;
                    exportObject.ExportedData = exportedData;
                    exportObject.DeviceID = int.Parse(dsoPoint["ObjectID"].ToString());
                    ClientServerConnection.Instance.PersistObject(exportObject);
                }
                // The form closes first, and then the success box appears on its own.
                Close();
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2TemplateCreationSuccessMessage"),
                   ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaptionInfo"), MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                // Any failure from parsing, serializing, creating or persisting lands here and
                // keeps the form open for another try.
                GuiStaticLibrary.DisplayMessageBox(ex.Message, ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Returns the late to open control of the panel
        /// </summary>
        /// <param name="panel">panel</param>
        /// <returns>PartitionLateToOpenControl</returns>
        private BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects.PartitionLateToOpenControl GetLateToOpenControl(DataServiceObject panel)
        {

            // Convert.ToBoolean accepts "True" or "False" in any case and maps them to 1 or 0. The
            // fourteen hour and minute values follow in order from Sunday to Saturday, hour before
            // minute. They are passed exactly as parsed, with no range check in this method.
            return new BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects.PartitionLateToOpenControl(
                                Convert.ToBoolean(panel["LateToOpenControl"].ToString()) ? 1 : 0,
                                int.Parse(panel["LateToOpenSundayHour"].ToString()),
                                int.Parse(panel["LateToOpenSundayMinute"].ToString()),
                                int.Parse(panel["LateToOpenMondayHour"].ToString()),
                                int.Parse(panel["LateToOpenMondayMinute"].ToString()),
                                int.Parse(panel["LateToOpenTuesdayHour"].ToString()),
                                int.Parse(panel["LateToOpenTuesdayMinute"].ToString()),
                                int.Parse(panel["LateToOpenWednesdayHour"].ToString()),
                                int.Parse(panel["LateToOpenWednesdayMinute"].ToString()),
                                int.Parse(panel["LateToOpenThursdayHour"].ToString()),
                                int.Parse(panel["LateToOpenThursdayMinute"].ToString()),
                                int.Parse(panel["LateToOpenFridayHour"].ToString()),
                                int.Parse(panel["LateToOpenFridayMinute"].ToString()),
                                int.Parse(panel["LateToOpenSaturdayHour"].ToString()),
                                int.Parse(panel["LateToOpenSaturdayMinute"].ToString()));
        }

    }
}
