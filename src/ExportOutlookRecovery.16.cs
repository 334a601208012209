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
            FolderBrowserDialog mainD = new FolderBrowserDialog();
            DialogResult mainRsult = mainD.ShowDialog();

            if (mainRsult == DialogResult.OK)
            {
                targetFolderPath = mainD.SelectedPath;
                textTargetFolder.Text = targetFolderPath;
            }
            mainD.Dispose();
        }
    }
}
