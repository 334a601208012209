/*
 * Without RegexOptions.Multiline, ^ and $ anchor to the whole text, so only an empty or
 * all-whitespace body is replaced by one CRLF; any other body comes back unchanged.
 */
using System;
using System.Windows.Forms;

using Microsoft.Win32;
using Aspose.Email.Outlook.Pst;
using MarkupConverter;
using Aspose.Email;
using Aspose.Email.Mail;
using Redemption;
using System.Text.RegularExpressions;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        string removeEmptyLine(string body)
        {
            return System.Text.RegularExpressions.Regex.Replace(body, @"^\s*$", "\r\n", System.Text.RegularExpressions.RegexOptions.Compiled);
        }
    }
}
