/*
 * Shows a window with the progress of a personnel synchronization for one object. The constructor
 * remembers the object id and subscribes to PersonnelSynchronizationInput.UpdateSyncProgress. The
 * handler ignores reports for other ids and moves the label and bar. The close button uses
 * ESobjectID, which stays at its default until a matching report arrives, to decide whether to ask
 * before disposing.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    public partial class PrgressbarDialogboxwindow : Form
    {
        /// <summary>
        /// Id of the object whose reports this window shows; progress events with any other id are
        /// ignored.
        /// </summary>
        public int objectID;
        /// <summary>
        /// Copied from objectID on the first matching report; until then it holds 0, so for a
        /// nonzero id closing always asks for confirmation.
        /// </summary>
        public int ESobjectID;

        public PrgressbarDialogboxwindow(string ESName, int EsobjectID)
        {
            try
            {
                objectID = EsobjectID;
                PersonnelSynchronizationInput.UpdateSyncProgress += UpdateSyncProgress;
                InitializeComponent();

                Text = Text + Properties.Resources.SynProgressHeader + "-" + ESName;
                lblHeader.Text = Properties.Resources.Synchronizing;
                // The bar's range of 0 to 100 matches the percent computed in UpdateSyncProgress.
                progressBar1.Maximum = 100;
                objectID = EsobjectID;
            }
            catch (Exception Ex)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", Ex.Message);
            }
        }
        //--------------------------------------------------------------------------
        //To Update the progressbar values for each records countwise
        //--------------------------------------------------------------------------
        private void UpdateSyncProgress(int objectId, int TotalCounts, int curProgress)
        {
            try
            {
                if (objectID == objectId)
                {
                    ESobjectID = objectID;
                    // curProgress is treated as the count still remaining, so i is the count done;
                    // e.g. TotalCounts 200 and curProgress 50 give i 150, the label "150(200)…"
                    // and percent 75.
                    int i = TotalCounts - curProgress;
                    lblHeader.Text = i + "(" + TotalCounts + ")" + Properties.Resources.UpdateSyncProgressHdeader;

                    // A TotalCounts of 0 throws DivideByZeroException here, and a percent outside
                    // 0 to 100 makes the Value setter throw; either is caught below and leaves the
                    // bar unchanged.
                    int percent = (100 * i) / TotalCounts;
                    progressBar1.Value = percent;

                }
            }
            catch (Exception Ex)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", Ex.Message);
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Also reached by pressing Esc, because BtnClose is the form's CancelButton.
                if (objectID == ESobjectID)
                {
                    // A bar part way through (1 to 99) asks for confirmation before disposing; 0
                    // or 100 closes at once.
                    if (progressBar1.Value < 100 && progressBar1.Value != 0)
                    {
                        if (MessageBox.Show(Properties.Resources.ProgressBarClosingMsg, Properties.Resources.Jalvaromessage, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                        {
                            Dispose();
                        }

                    }
                    else if (progressBar1.Value == 0)
                    {
                        Dispose();
                    }
                    else if (!lblmsgforclearnotmapping.Visible)
                    {
                       
                        Dispose();
                    }
                    else
                    {
                        Dispose();
                    }
                }
                else 
                {
                    // No matching report has arrived, so the state of the run is unknown and the
                    // user is asked first.
                    if (MessageBox.Show(Properties.Resources.ProgressBarClosingMsg, Properties.Resources.Jalvaromessage, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                    {
                        Dispose();
                    }
                }

            }
            catch (Exception Ex)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", Ex.Message);
            }
        }
        
    }
}
