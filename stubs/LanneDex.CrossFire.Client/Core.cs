// Stand-in for the LanneDex CrossFire client's Core library (LanneDex.CrossFire.Client.Core): the
// attributes that mark a client component and its edit UI, the client-component and executor
// contracts, and the contracts between an edit control and the editor window that hosts it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.CrossFire.Client.Core
{
    /// <summary>Marks a client component and names the data-service type it handles.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ClientComponentAttribute : Attribute
    {
        public ClientComponentAttribute(Type objectType) { ObjectType = objectType; }
        /// <summary>A component registered by name (custom controls, e.g. the ITV2 personnel tab 052): no object type.</summary>
        public ClientComponentAttribute(string name, string displayName) { Name = name; DisplayName = displayName; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public Type ObjectType { get; private set; }
        /// <summary>Key (executor full type name) of the executor run on double-click.</summary>
        public string DefaultVerb { get; set; }
        public string IconResourceName { get; set; }
        public string ImageResourceName { get; set; }
    }

    /// <summary>Marks the property of a client component that builds its edit control.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ClientComponentEditUIAttribute : Attribute { }

    /// <summary>A client component: the selected objects its executors act on.</summary>
    public interface IClientComponent
    {
        List<IDataServiceObject> DataObjects { get; }
        /// <summary>The keys of the selected objects.</summary>
        List<LanneDex.CrossFire.Common.Core.ObjectKey> DataObjectKeys { get; }
        /// <summary>The data-service type the component handles (ITV2 client 124).</summary>
        Type ObjectClass { get; }
        void Dispose();
    }

    /// <summary>A menu action of a client component.</summary>
    public interface IExecutor
    {
        IClientComponent ClientComponent { get; set; }
        string DisplayName { get; }
        object Execute(EventArgs args);
    }

    /// <summary>How the editor window around an edit control looks.</summary>
    public class ClientComponentFormBehavior
    {
        /// <summary>The window's own name box and Enabled check box (drawn) and description field (not drawn by
        /// this stand-in).</summary>
        public bool ShowDefaultControls { get; set; }
        /// <summary>The window's maintenance-mode check box (drawn) and description field (BelreRen client 074; not drawn).</summary>
        public bool ShowMaintenanceMode { get; set; }
        public bool ShowDescription { get; set; }
        /// <summary>Whether the window can be resized.</summary>
        public bool Sizable { get; set; }
        /// <summary>The window's toolbar, Save-and-New and Create-Copy buttons and partition field (not drawn by
        /// this stand-in); whether its Enabled check box can be changed.</summary>
        public bool ShowToolBar { get; set; }
        public bool ShowSaveAndNew { get; set; }
        public bool ShowCreateCopy { get; set; }
        public bool PartitionEnabled { get; set; }
        public bool EnabledCheckBoxEnabled { get; set; }
    }

    /// <summary>An edit control as the editor window sees it: the object it edits and the
    /// window behavior it asks for.</summary>
    public interface IClientComponentControlBuilder
    {
        ClientComponentFormBehavior Behavior { get; }
        IDataServiceObject DataObject { get; set; }
    }

    /// <summary>What the editor window tells its edit control around a save or a cancel.</summary>
    public interface IClientComponentControlEvents
    {
        /// <summary>Before the object is saved; setting args.CancelArgs.Cancel stops the save.</summary>
        void Saving(object sender, SaveObjectEventArgs args);
        /// <summary>After the object was saved.</summary>
        void Saved(object sender, SaveObjectEventArgs args);
        /// <summary>The user closed the window without saving.</summary>
        void Canceled(object sender, EventArgs args);
    }

    /// <summary>Args of Saving/Saved: the object being saved and the means to stop the save.</summary>
    public class SaveObjectEventArgs : EventArgs
    {
        public SaveObjectEventArgs(IDataServiceObject dataObject)
        {
            DataObject = dataObject;
            CancelArgs = new CancelEventArgs();
        }
        public IDataServiceObject DataObject { get; private set; }
        public CancelEventArgs CancelArgs { get; private set; }
    }
}
