/*
 * Searches a tree depth first for the node whose FullPath equals text, checking each node before
 * its children and returning the first match, or null when none matches. FullPath uses the
 * TreeView's PathSeparator, so text must be joined with the same separator.
 */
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
        private TreeNode SearchNode(TreeNodeCollection nodes, string text)
        {
            TreeNode foundNode = null;


            foreach (TreeNode n in nodes)
            {
                if (n.FullPath == text)
                {
                    return n;
                }
                else if (n.Nodes.Count > 0)
                {
                    foundNode = SearchNode(n.Nodes, text);
                }
                if (foundNode != null)
                {
                    return foundNode;
                }
            }
            return null;
        }
    }
}
