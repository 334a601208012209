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
            string mySourceOSTPath = targetFolderPath + @"\" + DestinationStoreName + ".pst";

            if (File.Exists(mySourceOSTPath))
            {
                string date2 = DateTime.Now.ToString();



                date2 = date2.Replace(@"/", "");
                date2 = date2.Replace(@"\", "");
                date2 = date2.Replace(":", "");
                date2 = date2.Replace(".eml", "");

                mySourceOSTPath = targetFolderPath + @"\" + DestinationStoreName + date2 + ".pst";
            }
            return mySourceOSTPath;
        }
    }
}
