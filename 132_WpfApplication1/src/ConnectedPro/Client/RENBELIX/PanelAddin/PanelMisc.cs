/*
 * Makes a PasswordBox's password bindable through attached properties and also holds a small time
 * zone record and command key constants. BindPassword subscribes or unsubscribes the box's
 * PasswordChanged handler. That handler copies the typed password into BoundPassword, and changes
 * to BoundPassword from a binding are pushed back into the box. A private UpdatingPassword flag
 * marks writes that started in the box, so they are not written back into it.
 */
#region using Directives

using System;
using System.Data.SqlTypes;


using System.Windows;
using System.Windows.Controls;

using System.Resources;


#endregion

namespace ConnectedPro.Client.RENBELIX.PanelAddin
{
    #region Classes

    public static class PasswordHelper
    {
        /// <summary>
        /// Bindable copy of the password, defaulting to an empty string; it only takes effect while
        /// BindPassword is true.
        /// </summary>
        public static readonly DependencyProperty BoundPassword =
            DependencyProperty.RegisterAttached("BoundPassword", typeof(string), typeof(PasswordHelper), new FrameworkPropertyMetadata(string.Empty, OnBoundPasswordChanged));

        public static readonly DependencyProperty BindPassword = DependencyProperty.RegisterAttached("BindPassword", typeof(bool), typeof(PasswordHelper), new PropertyMetadata(false, OnBindPasswordChanged));

        /// <summary>
        /// True only while HandlePasswordChanged is copying the box's own text, so
        /// OnBoundPasswordChanged knows not to echo it back.
        /// </summary>
        private static readonly DependencyProperty UpdatingPassword = DependencyProperty.RegisterAttached("UpdatingPassword", typeof(bool), typeof(PasswordHelper));

        private static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox box = d as PasswordBox;

            if (d == null || !GetBindPassword(d))
            {
                return;
            }

            // Unhooking first keeps the Password assignment below from raising PasswordChanged and
            // writing the same value back into BoundPassword.
            box.PasswordChanged -= HandlePasswordChanged;

            var newPassword = (string)e.NewValue;

            // When the change came from typing, the box already holds this text, so the assignment
            // is skipped.
            if (!GetUpdatingPassword(box))
            {
                box.Password = newPassword;
            }

            box.PasswordChanged += HandlePasswordChanged;
        }

        private static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            if (!(dp is PasswordBox box))
            {
                return;
            }

            var wasBound = (bool)(e.OldValue);
            var needToBind = (bool)(e.NewValue);

            // Removes the handler only if it was attached before and adds it only when binding is
            // turned on, so toggling never leaves a second subscription.
            if (wasBound)
            {
                box.PasswordChanged -= HandlePasswordChanged;
            }

            if (needToBind)
            {
                box.PasswordChanged += HandlePasswordChanged;
            }
        }

        private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox box = sender as PasswordBox;

            // Raising the flag around the write lets OnBoundPasswordChanged tell that this value
            // came from the box itself.
            SetUpdatingPassword(box, true);
            SetBoundPassword(box, box.Password);
            SetUpdatingPassword(box, false);
        }

        public static void SetBindPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(BindPassword, value);
        }

        public static bool GetBindPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(BindPassword);
        }

        public static string GetBoundPassword(DependencyObject dp)
        {
            return (string)dp.GetValue(BoundPassword);
        }

        public static void SetBoundPassword(DependencyObject dp, string value)
        {
            dp.SetValue(BoundPassword, value);
        }

        private static bool GetUpdatingPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(UpdatingPassword);
        }

        private static void SetUpdatingPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(UpdatingPassword, value);
        }
    }

    /// <summary>
    /// Inside this namespace the simple name TimeZoneInfo resolves to this class rather than
    /// System.TimeZoneInfo.
    /// </summary>
    public class TimeZoneInfo
    {
        public string TimeZoneName { get; set; }

        public int TimeZoneID { get; set; }

    }

    #endregion Classes

    #region Misc

    public static class Constants
    {
        #region Command

        /// <summary>
        /// Command key strings shared by the panel add-in.
        /// </summary>
        public const string DSCViewKeypad_Deny = "DSC_Keypad_Deny";

        public const string DSCGetPartitionZoneMapping_Dey = "DSC_Panel_Get_Partition_Zone_Mapping";

        #endregion Command

    }

    #endregion Misc
}
