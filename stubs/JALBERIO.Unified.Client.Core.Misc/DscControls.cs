// Stand-in for the JALBERIO client's report grid the DSC add-ins' zone/partition lists place
// (JALBERIO.Unified.Client.Core.Misc.CustomDataGrid): a plain WPF DataGrid.
using System.Windows.Controls;

namespace JALBERIO.Unified.Client.Core.Misc
{
    public class CustomDataGrid : DataGrid
    {
        /// <summary>Commits the edits in progress so their validation runs.</summary>
        public void ForceValidation()
        {
            CommitEdit(DataGridEditingUnit.Row, true);
        }

        /// <summary>Commits the edits in progress of the item's row so its validation runs.</summary>
        public void ForceValidation(object item)
        {
            ForceValidation();
        }
    }
}

namespace JALBERIO.Unified.Client.Core.Misc
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.XPath;
    using JALBERIO.Unified.Client.Framework.Contracts;
    using JALBERIO.Unified.Client.Framework.Interfaces;
    using LanneDex.CrossFire.Common.DataServiceLayer;

    /// <summary>A panel of an editor (base of the name/description panel).</summary>
    public class EditorSprite : UserControl
    {
    }

    /// <summary>The editor panel listing the groups the object belongs to.</summary>
    public class ObjectGroupControl : UserControl
    {
        public ObjectGroupControl(bool expanded) { }
        public void OnDataObjectInitialized() { }
        public void Shutdown() { }
    }

    public static partial class GuiStaticLibrary
    {
        public const double ContextMenuIconSize = 16;

        /// <summary>The host shows a message box; the stand-in traces the message.</summary>
        public static MessageBoxResult DisplayMessageBox(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
            return MessageBoxResult.OK;
        }

        /// <summary>Whether the editor shows the object described by the arguments.</summary>
        public static bool EditorCompare(DsoLiteBase dataObject, System.Data.DataSet args)
        {
            return TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.EditorCompare(dataObject, args);
        }

        /// <summary>Asks the host to show the verb's object read-only.</summary>
        public static bool ProcessViewVerb(AddInVerb verb, IHost host, object args)
        {
            return ProcessEditVerb(verb, host);
        }

        public static bool ProcessViewVerb(AddInVerb verb, IHost host)
        {
            return ProcessViewVerb(verb, host, null);
        }

        /// <summary>The host shows a message box over the owner window; the stand-in traces the message and answers OK.</summary>
        public static MessageBoxResult DisplayMessageBox(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return DisplayMessageBox(message, caption, button, image);
        }

        /// <summary>Writes the object identifier under the named argument of the layout document.</summary>
        public static void XmlSerializeObjectIdentifier(XPathNavigator navigator, string name, ObjectIdentifier identifier)
        {
            if (navigator == null || identifier == null) { return; }
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(ObjectIdentifier));
            using (var writer = new System.IO.StringWriter())
            {
                serializer.Serialize(writer, identifier);
                navigator.AppendChildElement(null, name, null, writer.ToString());
            }
        }
    }
}
