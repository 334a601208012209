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
        private TreeNode SearchNode(TreeNodeCollection SelectCollection, string text)
        {
            TreeNode RetulTreeNode = null;


            foreach (TreeNode n in SelectCollection)
            {
                if (n.FullPath == text)
                {
                    return n;
                }
                else if (n.Nodes.Count > 0)
                {
                    RetulTreeNode = SearchNode(n.Nodes, text);
                }
                if (RetulTreeNode != null)
                {
                    return RetulTreeNode;
                }
            }
            return null;
        }
    }
}
