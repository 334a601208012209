/*
 * Builds the destination PST path from targetFolderPath and DestinationStoreName; when that file
 * exists, the current local time text, minus slashes, backslashes and colons, is appended, so a
 * time part "10:05:07" becomes "100507".
 */
using System;
using System.IO;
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
        private string NewPstPath(string _path)
        {
            string pstPath = targetFolderPath + @"\" + DestinationStoreName + ".pst";

            if (File.Exists(pstPath))
            {
                string date = DateTime.Now.ToString();



                date = date.Replace(@"/", "");
                date = date.Replace(@"\", "");
                date = date.Replace(":", "");
                date = date.Replace(".eml", "");

                pstPath = targetFolderPath + @"\" + DestinationStoreName + date + ".pst";
            }
            return pstPath;
        }
    }
}
