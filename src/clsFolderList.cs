/*
 * Pairs a store folder with the tree node that displays and checks it.
 */
using System.Windows.Forms;

using Aspose.Email.Outlook.Pst;


namespace OutlookRecovery
{
    public class clsFolderList
    {
        public TreeNode TreeNode { get; set; }

        public FolderInfo folderInfo { get; set; }
    }
}
