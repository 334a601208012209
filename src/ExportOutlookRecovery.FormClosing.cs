/*
 * On closing, aborts the thread held in thThread if it is still running and clears its start
 * delegate; any exception during the check or the abort is swallowed, so the form still closes.
 */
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
        private void ExportOutlookRecovery_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (thThread.ThreadState == System.Threading.ThreadState.Running)
                {
                    if (thThread != null)
                    {
                        thThread.Abort();
                        threadStart = null;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
