/*
 * Opens the destination PST at path, creating a Unicode-format file when none exists, and keeps it
 * in objNewPST for CreatePstFolderPath, SelectPstFolder and ClosePstFile. When a store name is
 * given, the store is renamed and the standard folders are added.
 */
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
        void CreatePstFile(string path, string name)
        {
            if (!File.Exists(path))
            {
                objNewPST = PersonalStorage.Create(path, FileFormatVersion.Unicode);
            }
            else
            {
                objNewPST = PersonalStorage.FromFile(path, true);

            }
            if (name != "")
            {
                objNewPST.Store.ChangeDisplayName(name);


                // All seven creations share one try, so if one call throws, the ones after it are
                // skipped and no error is reported.
                try
                {
                    objNewPST.CreatePredefinedFolder("Calendar", StandardIpmFolder.Appointments);
                    objNewPST.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                    objNewPST.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentMail);
                    objNewPST.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                    objNewPST.CreatePredefinedFolder("Drafts", StandardIpmFolder.Drafts);
                    objNewPST.CreatePredefinedFolder("Journal", StandardIpmFolder.Journal);
                    objNewPST.CreatePredefinedFolder("Tasks", StandardIpmFolder.Tasks);

                }
                catch
                {
                }
            }
        }
    }
}
