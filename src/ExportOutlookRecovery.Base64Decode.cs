/*
 * Decodes a Base64 string to bytes and reads them as UTF-8 text; input that is not valid Base64
 * makes FromBase64String throw a FormatException, which is not caught here.
 */
using System;
using System.Windows.Forms;

using Microsoft.Win32;
using Aspose.Email.Outlook.Pst;
using MarkupConverter;
using Aspose.Email;
using Aspose.Email.Mail;
using Redemption;
using System.Text;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }
    }
}
