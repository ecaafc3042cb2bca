/*
 * A WPF window that lists stored export templates and, for the panel given to its constructor,
 * either imports one of them onto the panel or deletes the selected ones. On load it reads every
 * template object from the local proxy in one page and binds them to a list box that shows each
 * template's Name. The two radio buttons choose the action and switch the list between single and
 * extended selection. The OK button then either sends an import notification that carries the
 * panel and template IDs, or deletes each selected template by its object key. The constructor
 * registers a do-nothing callback on the panel's object key, and closing removes it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace IntrusionPanelAddin
{
    public partial class ImportOperationForm
    {
        /// <summary>
        /// Target panel for imports; its ObjectKey scopes the callback and its ObjectID goes into
        /// the import request.
        /// </summary>
        private readonly DataServiceObject panel;
        private ObservableDSOCollection exportedDataCollections;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ImportOperationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="panel">Selected Panel</param>
        public ImportOperationForm(DataServiceObject panel)
        {
            InitializeComponent();
            this.panel = panel;
            RegisterObjectKeyClientCallback();
            Loaded += ImportOperationFormLoaded;
        }

        private void ImportOperationFormLoaded(object sender, RoutedEventArgs e)
        {
           // Import is the default action each time the form loads.
           ImportRadioButton.IsChecked = true;
            // PageSize int.MaxValue with page 1 fetches all templates in a single page.
            var collectionCriteria = new CollectionCriteria
                                              {
                                                  TypeFullName = typeof(Itv2ExportObject).ToString(),
                                                  PageSize = int.MaxValue,
                                                  PageNumber = 1,
                                                  RemoteProxyOption = RemoteProxyOption.Local
                                              };

            exportedDataCollections = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false) as ObservableDSOCollection;

            if (exportedDataCollections != null)
            {
                // An element whose conversion is not an export object becomes a null entry in the
                // list instead of being dropped.
                var exportedDataList = exportedDataCollections.Select(exportedObject => exportedObject.ToDataServiceObject() as Itv2ExportObject)
                                                              .ToList();

                listBoxImport.ItemsSource = exportedDataList;
                listBoxImport.DisplayMemberPath = "Name";
            }
        }

        /// <summary>
        /// Register the Object key
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            // Unlike the export form, this registration is keyed on this panel's ObjectKey rather
            // than a type name.
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.ImportEventArgs), panel.ObjectKey, DoNothing, NotificationReturn.Object);
        }

        /// <summary>
        /// Unregister the Object key
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.ImportEventArgs), DoNothing);
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoNothing(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Check for the action radiobutton
        /// triggers import or delete accordingly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, and GetValueOrDefault treats null as unchecked.
            if (ImportRadioButton.IsChecked != null && ImportRadioButton.IsChecked.GetValueOrDefault())
            {
                var listBox = listBoxImport as ListBox;
                if (listBox != null)
                {
                    if (listBox.SelectedItem != null)
                    {
                        var itv2ExportObject = listBox.SelectedItem as Itv2ExportObject;
                        if (itv2ExportObject != null)
                        {
                            // Fetches the template again from the server by Name, passing the name
                            // through the ? placeholder, instead of using the list item directly.
                            var exportedData = ClientServerConnection.Instance.FindCoreDSO(typeof(Itv2ExportObject).ToString(), "Name = ?", new object[] { itv2ExportObject.Name }, false) as CoreDSO;
                            if (exportedData != null)
                            {
                                var dataServiceObject = exportedData.ToDataServiceObject();
                                if (dataServiceObject != null)
                                {
                                    // Example: with panel ObjectID 12 and template ObjectID 40,
                                    // the args carry the list {12} and 40. The args go to the
                                    // client interface engine's Notify service together with the
                                    // panel and true.
                                    var importdata = new BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.ImportEventArgs(new List<int>{Convert.ToInt32(panel["ObjectID"])}, Convert.ToInt32(exportedData["ObjectID"]));
                                    //
                                    // Notify the DSC server to trigger import
                                    //
                                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName,
                                                                                         "Notify",
                                                                                         new object[] { panel, importdata, true});
                                }
                            }
                            // Reached for any selected template item, whether or not the server
                            // lookup returned data.
                            Close();
                            return;
                        }
                    }
                    else
                    {
                        // With no selection, a message appears and the form stays open. A selected
                        // item that is not an export object instead falls through without any
                        // message.
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2SelectFileText"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
                        return;
                    }
                }
            }
            else if (DeleteRadioButton.IsChecked != null && DeleteRadioButton.IsChecked.GetValueOrDefault())
            {
                // In extended mode a non-null SelectedItem means at least one item is selected,
                // and all of them are then deleted.
                if (listBoxImport.SelectedItem != null)
                {
                    foreach (var item in listBoxImport.SelectedItems)
                    {
                        var itv2ExportObject = item as Itv2ExportObject;
                        if (itv2ExportObject != null)
                        {
                            //
                            // Delete the exported data
                            //
                            ClientServerConnection.Instance.DeleteObject(itv2ExportObject.ObjectKey);
                        }
                    }
                    // The list is not refreshed after deleting because the form closes.
                    Close();
                    return;
                }
                // Delete with nothing selected shows the same prompt as import and keeps the form
                // open.
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2SelectFileText"), ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"));
            }
        }

        /// <summary>
        /// ImportRadioButton on checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportRadioButton_OnChecked(object sender, RoutedEventArgs e)
        {
            listBoxImport.SelectionMode = SelectionMode.Single;
        }

        /// <summary>
        /// DeleteRadioButton on checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteRadioButton_OnChecked(object sender, RoutedEventArgs e)
        {
            // Extended selection allows several templates to be deleted in one OK click.
            listBoxImport.SelectionMode = SelectionMode.Extended;
        }

        /// <summary>
        /// ClientCallback on closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportOperationForm_OnClosing(object sender, CancelEventArgs e)
        {
            UnRegisterObjectKeyClientCallback();
        }
    }
}
