/*
 * Arms or disarms a list of partition data objects with the mode picked by radio button and the
 * typed access code. OK first checks that the access code is present for the modes that need it.
 * Then, for each partition, it checks that a mode is selected, gates arming on the partition's
 * ReadyState, and sends a PartitionArmEventArgs or PartitionDisarmEventArgs through the client
 * interface engine's "Notify" request. The window then closes; Cancel closes it without sending
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using IntrusionLiteObjects;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PartitionAddin
{
    public partial class PartitionOperationForm
    {
        /// <summary>
        /// Assigned only by the list constructor. ButtonOkClick iterates it.
        /// </summary>
        private readonly List<CoreDSO> dsoPoints;
        /// <summary>
        /// Rebuilt for every partition in the loop, so after OK it holds only the last request
        /// sent.
        /// </summary>
        PartitionArmEventArgs armEventArgs;
        PartitionDisarmEventArgs disarmEventArgs;

        public PartitionOperationForm()
        {
            InitializeComponent();
        }

        public PartitionOperationForm(List<CoreDSO> listOfDsos)
        {
            InitializeComponent();
            dsoPoints = listOfDsos;
            InitializeControls();
        }

        void InitializeControls()
        {

          
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // An empty access code blocks only four modes: arm with no entry delay, stay arm with
            // no entry delay, user arm and disarm. The other arm modes go ahead with an empty
            // password string.
            if (string.IsNullOrEmpty(passwordBoxAccessCode.Password))
            {
                if (this.radioButtonArmWithNoEntryDelay.IsChecked == true ||
                        this.radioButtonStayArmWithNoEntryDelay.IsChecked == true ||
                        this.radioButtonUserArm.IsChecked == true ||
                        this.radioButtonDisarm.IsChecked == true)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DalroMexPartitionAccessCodeRequired"),
                        ManagedResources.FindResourceString("DalroMexPartitionMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    // Returning leaves the window open so the user can type the code.
                    return;
                }
            }

            // The same selected mode is applied to every partition in the list. An empty list
            // sends nothing, skips the selection check and just closes the window.
            foreach (var dsoPoint in dsoPoints)
            {
                // The form reaches the error when any radio button is missing or none of the nine
                // is checked. The check sits inside the loop, so it runs once per partition but
                // can only stop the first one.
                if (this.radioButtonAwayArm == null
                    || this.radioButtonDisarm == null
                    || this.radioButtonNightArm == null
                    || this.radioButtonArmWithNoEntryDelay == null
                    || this.radioButtonQuickArm == null
                    || this.radioButtonInstantStayArm == null
                    || this.radioButtonStayArmWithNoEntryDelay == null
                    || this.radioButtonStayArm == null
                    || this.radioButtonUserArm == null
                    || ((this.radioButtonAwayArm.IsChecked != true)
                    && (this.radioButtonDisarm.IsChecked != true)
                    && (this.radioButtonNightArm.IsChecked != true)
                    && (this.radioButtonArmWithNoEntryDelay.IsChecked != true)
                    && (this.radioButtonQuickArm.IsChecked != true)
                    && (this.radioButtonInstantStayArm.IsChecked != true)
                    && (this.radioButtonStayArmWithNoEntryDelay.IsChecked != true)
                    && (this.radioButtonStayArm.IsChecked != true))
                    && (this.radioButtonUserArm.IsChecked != true))
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DalroMexPartitionArmDisarmOptionSelectionRequired"),
                        ManagedResources.FindResourceString("DalroMexPartitionMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                //Stay
                if (radioButtonStayArm.IsChecked.HasValue)
                {
                    // The readiness check runs before the null test on the partition.
                    if (radioButtonStayArm.IsChecked.Value == true &&
                               !PartitionArmStatusCheck(dsoPoint) && dsoPoint != null)
                    {
                        RaiseArmCommand(dsoPoint, PartitionArmedStateEnum.Stay);
                    }
                }
                //Away
                if (radioButtonAwayArm.IsChecked.HasValue)
                {
                    if (radioButtonAwayArm.IsChecked.Value == true &&
                              !PartitionArmStatusCheck(dsoPoint) && dsoPoint != null)
                    {
                        RaiseArmCommand(dsoPoint, PartitionArmedStateEnum.Away);
                    }
                }
                //ArmWithNoEntroyDelay
                if (radioButtonArmWithNoEntryDelay.IsChecked.HasValue)
                {
                    if (radioButtonArmWithNoEntryDelay.IsChecked.Value == true &&
                              !PartitionArmStatusCheck(dsoPoint) && dsoPoint != null)
                    {
                        RaiseArmCommand(dsoPoint, PartitionArmedStateEnum.ArmWithNoEntryDelay);
                    }
                }
                //Night
                if (radioButtonNightArm.IsChecked.HasValue)
                {
                    if (radioButtonNightArm.IsChecked.Value == true &&
                              !PartitionArmStatusCheck(dsoPoint) && dsoPoint != null)
                    {
                        RaiseArmCommand(dsoPoint, PartitionArmedStateEnum.NightArm);
                    }
                }

                //Quick Arm
                if (radioButtonQuickArm.IsChecked.HasValue)
                {
                    if (radioButtonQuickArm.IsChecked.Value == true &&
                            !PartitionArmStatusCheck(dsoPoint) && dsoPoint != null)
                    {
                        RaiseArmCommand(dsoPoint, PartitionArmedStateEnum.QuickArm);
                    }
                }

                //User Arm
                if (radioButtonUserArm.IsChecked.HasValue)
                {
                    if (radioButtonUserArm.IsChecked.Value == true &&
                        !PartitionArmStatusCheck(dsoPoint) && dsoPoint != null)
                    {
                        RaiseArmCommand(dsoPoint, PartitionArmedStateEnum.UserArm);
                    }
                }
                //Stay Arm with No Entry Delay
                if(radioButtonStayArmWithNoEntryDelay.IsChecked.HasValue)
                {
                    if (radioButtonStayArmWithNoEntryDelay.IsChecked.Value == true &&
                        !PartitionArmStatusCheck(dsoPoint) && dsoPoint != null)
                    {
                        RaiseArmCommand(dsoPoint, PartitionArmedStateEnum.StayArmWithNoEntryDelay);
                    }
                }

                //Instant Stay
                if(radioButtonInstantStayArm.IsChecked.HasValue)
                {
                    if (radioButtonInstantStayArm.IsChecked.Value == true &&
                         !PartitionArmStatusCheck(dsoPoint) && dsoPoint != null)
                    {
                        RaiseArmCommand(dsoPoint, PartitionArmedStateEnum.InstantStayArm);
                    }
                }

                //Disarm
                if (radioButtonDisarm.IsChecked.HasValue)
                {
                    // Disarm skips the ReadyState check and needs only a non-null partition.
                    if (radioButtonDisarm.IsChecked.Value == true &&
                            dsoPoint != null)
                    {
                        RaiseDisarmCommand(dsoPoint);
                    }
                }
            }

            // The window closes even when some partitions were skipped as not ready. Each of those
            // has already shown its own message box.
            Close();
        }

        /// <summary>
        /// A true result means "do not arm". Any ReadyState other than 1, for example 0, shows the
        /// not-ready message and returns true, so that partition is skipped while the others
        /// continue.
        /// </summary>
        private bool PartitionArmStatusCheck(CoreDSO dsoPoint)
        {
            // Not Ready
            if (Convert.ToUInt32(dsoPoint["ReadyState"]) != 1)
            {
                GuiStaticLibrary.DisplayMessageBox((string) ManagedResources.FindResource(
                    "DalroMexPartitionNotReadyErrorMessage"),
                    (string) ManagedResources.FindResource("DalroMexPartitionMessageBoxCaption"), MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true, after a message box, when ArmStatus equals
        /// PartitionArmedStateEnum.Disarmed. A null partition returns false.
        /// </summary>
        private bool PartitionDisarmStatusCheck(CoreDSO dsoPoint)
        {
            // If Disarmed
            if (dsoPoint != null)
                if (Convert.ToUInt32(dsoPoint["ArmStatus"]) ==
                    (uint) PartitionArmedStateEnum.Disarmed)
                {
                    GuiStaticLibrary.DisplayMessageBox(
                        (string) ManagedResources.FindResource("DalroMexPartitionDisarmedState"),
                        (string) ManagedResources.FindResource("DalroMexPartitionMessageBoxCaption"), MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    return true;
                }

            return false;
        }


        private void RaiseArmCommand(CoreDSO partitionCoreDso, PartitionArmedStateEnum armMode)
        {
            // ObjectID goes through ToString and int.Parse, GroupNumber through Convert.ToInt32.
            // The first constructor argument is passed as null, and the password is read from the
            // box at send time.
            armEventArgs = new PartitionArmEventArgs(null,
                (int.Parse(partitionCoreDso["ObjectID"].ToString())), Convert.ToInt32(partitionCoreDso["GroupNumber"])
                , passwordBoxAccessCode.Password, armMode);

            // One "Notify" request is sent per partition, addressed by the engine interface's full
            // type name. The partition object and the event arguments are passed along.
            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify",
                partitionCoreDso, armEventArgs, true);
        }

        private void RaiseDisarmCommand(CoreDSO partitionCoreDso)
        {
            // Built like the arm arguments but without a mode, using the same access code and
            // identifiers.
            disarmEventArgs = new PartitionDisarmEventArgs(null,
                (int.Parse(partitionCoreDso["ObjectID"].ToString())), Convert.ToInt32(partitionCoreDso["GroupNumber"]),
                passwordBoxAccessCode.Password);
                

            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify",
                partitionCoreDso, disarmEventArgs, true);
        }
    }
}
