/*
 * Context-menu executor whose Execute does nothing and returns null; it shows the localized
 * ViewEncryptedText name, has no icon and no separator, and is hidden from the context menu.
 */
using System;
using System.Drawing;

using LanneDex.CrossFire.Client.Core;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class ViewEncryptedTextAction : IExecutor
    {
        /// <summary>
        /// The menu identifier is this class's full type name.
        /// </summary>
        public static readonly string MenuID = typeof(ViewEncryptedTextAction).FullName;

        private IClientComponent _clientComponent;

        public IClientComponent ClientComponent
        {
            get
            {
                return this._clientComponent;
            }
            set
            {
                // The value is stored before the null check, so after a null assignment the field
                // holds null even though ArgumentException is thrown.
                this._clientComponent = value;
                if (_clientComponent == null)
                {
                    throw new ArgumentException("ClientComponent");
                }
            }
        }

        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        public bool Separator
        {
            get
            {
                return false;
            }
        }

        public string DisplayName
        {
            get 
            {
                return Properties.Resources.ViewEncryptedText;
            }
        }

        public Object Execute(EventArgs args)
        {
            return null;

        }

        public void Execute(object sender, EventArgs args)
        {

            // The event-handler overload forwards to Execute(EventArgs) and drops its null result.
            this.Execute(args);
        }

        /// <summary>
        /// ToString, Equals and GetHashCode only defer to object's default, reference-based
        /// behavior.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public bool ShowOnContextMenu
        {
            get
            {
                return false;
            }
        }

    }
}
