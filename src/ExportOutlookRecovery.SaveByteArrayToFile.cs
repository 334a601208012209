/*
 * Writes data to filePath, creating the file or truncating an existing one, and returns true; on
 * any failure, including null data, it writes the exception to the console and returns false.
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
        bool SaveByteArrayToFile(string filePath, byte[] data)
        {
            try
            {
                using (var fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    fs.Write(data, 0, data.Length);
                    fs.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("{0} Exception caught.", ex.ToString());
            }
            return false;
        }
    }
}
