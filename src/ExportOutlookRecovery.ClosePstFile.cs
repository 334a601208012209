/*
 * Disposes the destination PST held in objNewPST and ignores any exception, for example when no
 * destination was opened and the field is null.
 */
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
        void ClosePstFile()
        {
            try
            {
                objNewPST.Dispose();
            }
            catch
            {

            }
        }
    }
}
