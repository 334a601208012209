/*
 * Lets the user pick the output folder and keeps it in targetFolderPath, the root under which
 * every export mode and NewPstPath write.
 */
using System;
using System.Windows.Forms;

using Microsoft.Win32;
using Aspose.Email.Outlook.Pst;
using MarkupConverter;
using Aspose.Email;
using Aspose.Email.Mail;
using Redemption;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            DialogResult result = folderDialog.ShowDialog();

            // On Cancel the earlier folder and the text box stay as they were.
            if (result == DialogResult.OK)
            {
                targetFolderPath = folderDialog.SelectedPath;
                textTargetFolder.Text = targetFolderPath;
            }
            folderDialog.Dispose();
        }
    }
}
