/*
 * Starts the export dialog for the store file named by the first argument: the folder tree is read
 * depth-first into a list pairing each folder with a tree node, the store is closed, and the
 * dialog gets the list, the source path and a name taken from the file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Aspose.Email.Outlook.Pst;


namespace OutlookRecovery
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(CreateDialog(args));
        }

        static ExportOutlookRecovery CreateDialog(string[] args)
        {
            var folderList = new List<clsFolderList>();
            using (PersonalStorage store = PersonalStorage.FromFile(args[0]))
            {
                AddFolders(store.RootFolder, args, folderList);
            }

            ExportOutlookRecovery dialog = new ExportOutlookRecovery();
            dialog.SourceOSTPath = args[0];
            dialog.DestinationStoreName = Path.GetFileNameWithoutExtension(args[0]);
            dialog.FolderList = folderList;
            return dialog;
        }

        static void AddFolders(FolderInfo parent, string[] args, List<clsFolderList> folderList)
        {
            foreach (FolderInfo folder in parent.EnumerateFolders())
            {
                TreeNode node = new TreeNode(folder.DisplayName);
                // With only the store path every folder is checked; otherwise only folders whose
                // full path is among the later arguments are checked.
                node.Checked = args.Length == 1 || Array.IndexOf(args, folder.RetrieveFullPath(), 1) > 0;
                folderList.Add(new clsFolderList { TreeNode = node, folderInfo = folder });
                AddFolders(folder, args, folderList);
            }
        }
    }
}
