// Stand-in for TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase: the client's "lite" record of a
// data-service object. It wraps a CoreDSO (the object's property values) under the data-service
// type name; a lite made without one wraps a fresh object of that type. Child lites (alarm types,
// mappings, group members) are collected in Container.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace TORLEVO.Enterprise.Client.Core.Misc
{
    public abstract partial class DsoLiteBase
    {
        /// <summary>The wrapped data-service object's values.</summary>
        protected CoreDSO _dataObject;

        protected DsoLiteBase(string dsoType)
        {
            DsoType = dsoType;
            IsNew = true;
            _dataObject = new CoreDSO(CreateDataServiceObject(dsoType));
            Container = new LiteContainer();
        }

        protected DsoLiteBase(CoreDSO dataObject, string dsoType)
        {
            DsoType = dsoType;
            Container = new LiteContainer();
            SetCoreDso(dataObject);
        }

        /// <summary>Full name of the data-service type this lite stands for.</summary>
        public string DsoType { get; private set; }

        /// <summary>True for a lite made without an existing object (not yet stored).</summary>
        public bool IsNew { get; private set; }

        /// <summary>New for a lite made without an existing object, else the wrapped object's state.</summary>
        public ObjectState State { get { return IsNew ? ObjectState.New : _dataObject.State; } }

        /// <summary>Identifies the wrapped object.</summary>
        public ObjectIdentifier ObjectIdentifier { get { return _dataObject.ObjectIdentifier; } }

        /// <summary>Child lites saved with this one.</summary>
        public LiteContainer Container { get; private set; }

        public virtual void SetCoreDso(CoreDSO dso)
        {
            _dataObject = dso;
        }

        /// <summary>The wrapped object's values.</summary>
        public CoreDSO GetCoreDso()
        {
            return _dataObject;
        }

        /// <summary>Hook run by the framework's save; true when the lite may be saved.</summary>
        public virtual bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>The framework fills Container with the stored children; the stand-in keeps what was added.</summary>
        public void LoadContainer()
        {
        }

        public bool MarkedForDeletion { get; private set; }

        public void MarkForDeletion(bool markForDeletion, bool cascade)
        {
            MarkedForDeletion = markForDeletion;
        }

        private static DataServiceObject CreateDataServiceObject(string typeFullName)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => SafeGetType(a, typeFullName))
                .FirstOrDefault(t => t != null && typeof(DataServiceObject).IsAssignableFrom(t) && !t.IsAbstract);
            return type == null ? new DataServiceObject() : (DataServiceObject)Activator.CreateInstance(type);
        }

        private static Type SafeGetType(Assembly assembly, string typeFullName)
        {
            try { return assembly.GetType(typeFullName, false); }
            catch (Exception) { return null; }
        }
    }

    /// <summary>The child lites of a lite.</summary>
    public class LiteContainer : List<DsoLiteBase>
    {
        public Collection<DsoLiteBase> ToCollection()
        {
            return new Collection<DsoLiteBase>(this.ToList());
        }

        public Collection<T> ToCollection<T>()
        {
            return new Collection<T>(this.OfType<T>().ToList());
        }
    }
}
