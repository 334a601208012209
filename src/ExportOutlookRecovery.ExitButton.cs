/*
 * Asks for confirmation and, on Yes, sets cancelRequested and closes the form, which raises
 * FormClosing; on No nothing changes.
 */
using System;
using System.Windows.Forms;

using Microsoft.Win32;
using Aspose.Email.Outlook.Pst;
using System.Threading;
using MarkupConverter;
using Aspose.Email;
using Aspose.Email.Mail;
using Redemption;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        void buttonExit_Click(object sender, EventArgs e)
        {

            // The question is asked whether or not an export is running.
            DialogResult answer = MessageBox.Show("This will cancel the migration in progress. Do you want to continue?", "Migration is in progress", MessageBoxButtons.YesNo);
            if (answer == System.Windows.Forms.DialogResult.Yes)
            {

                cancelRequested = 1;

                this.Close();
            }
        }
    }
}
