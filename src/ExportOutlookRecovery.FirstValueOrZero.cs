/*
 * Returns "0" for null, otherwise the text of the first element of an object array; a non-array
 * value or an empty array throws.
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
        private static string FirstValueOrZero(object value)
        {
            if (value == null) return "0";

            return ((object[])value)[0].ToString();
        }
    }
}
