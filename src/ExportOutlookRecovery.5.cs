using System;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;
using Aspose.Email.Outlook.Pst;
using MarkupConverter;
using Aspose.Email;
using Aspose.Email.Mail;
using Redemption;
using System.Collections.Generic;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        string SelectPstFolder(string path)
        {
            try
            {
                string[] arya = path.Split(System.IO.Path.DirectorySeparatorChar);
                FolderInfo _subFolder = objNewPST.RootFolder;

                foreach (string str in arya)
                {
                    if (objNewPST != null)
                    {
                        try
                        {
                            IEnumerable<FolderInfo> folderPath = _subFolder.EnumerateFolders();
                            bool findFolder = false;

                            foreach (FolderInfo fInfo in folderPath)
                            {
                                if (fInfo.DisplayName == str)
                                {
                                    findFolder = true;
                                    _subFolder = fInfo;
                                }
                            }

                            if (!findFolder)
                            {
                                _subFolder = _subFolder.AddSubFolder(str);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                curFolderInfo = _subFolder;
            }
            catch
            {
            }

            return curFolderInfo.RetrieveFullPath();
        }
    }
}
