/*
 * Walks path level by level from the root of objNewPST, creating any missing folder with no
 * container class, and stores the deepest folder in curFolderInfo, where ExportWorker_DoWork adds
 * the copied messages; it returns that folder's full path.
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
using System.Collections.Generic;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        string SelectPstFolder(string path)
        {
            try
            {
                string[] folderNames = path.Split(System.IO.Path.DirectorySeparatorChar);
                FolderInfo subFolder = objNewPST.RootFolder;

                foreach (string folderName in folderNames)
                {
                    if (objNewPST != null)
                    {
                        // A failure at one level is swallowed and the walk goes on from the last
                        // folder reached.
                        try
                        {
                            IEnumerable<FolderInfo> subFolders = subFolder.EnumerateFolders();
                            bool folderFound = false;

                            foreach (FolderInfo folder in subFolders)
                            {
                                if (folder.DisplayName == folderName)
                                {
                                    folderFound = true;
                                    subFolder = folder;
                                }
                            }

                            // ExportWorker_DoWork calls CreatePstFolderPath with the same path
                            // first, so the levels normally exist already, with their container
                            // classes, before this step.
                            if (!folderFound)
                            {
                                subFolder = subFolder.AddSubFolder(folderName);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // If the walk cannot start, curFolderInfo keeps its earlier value and the returned
                // path is that folder's.
                curFolderInfo = subFolder;
            }
            catch
            {
            }

            return curFolderInfo.RetrieveFullPath();
        }
    }
}
