using System;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;
using MarkupConverter;
using Aspose.Email;
using Aspose.Email.Mail;
using Redemption;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        void ExportWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (File.Exists(SourceOSTPath))
            {
                try
                {
                    if (buttonConvert.InvokeRequired)
                    {
                        buttonConvert.Invoke(new MethodInvoker(DisableConvertButton));
                    }
                    else
                    {
                        buttonConvert.Enabled = false;
                    }


                    objPstSource = PersonalStorage.FromFile(SourceOSTPath);

                    try
                    {
                        switch (Email_Format)
                        {
                            case "client_only":
                                CreatePstFile(NewPstPath(destinationPstPath), DestinationStoreName);
                                foreach (var selectFolderItem in FolderList)
                                {
                                    if (selectFolderItem.TreeNode.Checked)
                                    {
                                        var folderInfo = objPstSource.GetFolderById(selectFolderItem.folderInfo.EntryId);
                                        CreatePstFolderPath(folderInfo.RetrieveFullPath(), folderInfo.ContainerClass);
                                        SelectPstFolder((folderInfo.RetrieveFullPath().ToString()));

                                        try
                                        {
                                            var messageInfoCollection = folderInfo.GetContents();

                                            if (linkLabelFolderPath.InvokeRequired)
                                            {
                                                linkLabelFolderPath.Invoke((MethodInvoker)delegate
                                                {
                                                    progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                    linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath().ToString() + ")\n";
                                                });
                                            }
                                            else
                                            {
                                                progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath().ToString() + ")\n";
                                            }

                                            if (messageInfoCollection.Count > 0)
                                            {
                                                int i = 0, counter = messageInfoCollection.Count;

                                                foreach (MessageInfo pstMessage in messageInfoCollection)
                                                {
                                                    i++;
                                                    if (SoftwareAs != "client_then_server" && i > 30)
                                                    {
                                                        break;
                                                    }

                                                    try
                                                    {
                                                        MapiMessage MapiMessage = objPstSource.ExtractMessage(pstMessage);
                                                        curFolderInfo.AddMessage(MapiMessage);


                                                        if (labelCur.InvokeRequired)
                                                        {
                                                            labelCur.Invoke((MethodInvoker)delegate
                                                            {
                                                                progressBarMigration.Value = i;
                                                                labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + MapiMessage.Subject.ToString() + ")\n";
                                                            });
                                                        }
                                                        else
                                                        {
                                                            labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + MapiMessage.Subject.ToString() + ")\n";
                                                        }

                                                    }
                                                    catch (Exception)
                                                    { }
                                                }
                                            }

                                        }
                                        catch (Exception)
                                        { }
                                    }
                                }
                                break;
                            case "pst->eml":

                                foreach (var selectFolderItem in FolderList)
                                {

                                    if (selectFolderItem.TreeNode.Checked)
                                    {
                                        var folderInfo = objPstSource.GetFolderById(selectFolderItem.folderInfo.EntryId);

                                        string curPath = targetFolderPath + @"\" + folderInfo.RetrieveFullPath().ToString();

                                        System.IO.Directory.CreateDirectory(curPath);

                                        try
                                        {
                                            var messageInfoCollection = folderInfo.GetContents();

                                            if (linkLabelFolderPath.InvokeRequired)
                                            {
                                                linkLabelFolderPath.Invoke((MethodInvoker)delegate
                                                {
                                                    progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                    linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath().ToString() + ")\n";
                                                });
                                            }
                                            else
                                            {
                                                progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath().ToString() + ")\n";
                                            }

                                            if (messageInfoCollection.Count > 0)
                                            {
                                                int i = 0, counter = messageInfoCollection.Count;

                                                foreach (MessageInfo pstMessage in messageInfoCollection)
                                                {
                                                    i++;
                                                    if (SoftwareAs != "client_then_server" && i > 30)
                                                    {
                                                        break;
                                                    }

                                                    try
                                                    {

                                                        MapiMessage MapiMessage = objPstSource.ExtractMessage(pstMessage);
                                                        string FILENAME = EmlFileName(curPath, MapiMessage.Subject, i);


                                                        MapiMessage.Save(curPath + @"\" + FILENAME + ".eml");

                                                        if (labelCur.InvokeRequired)
                                                        {
                                                            labelCur.Invoke((MethodInvoker)delegate
                                                            {
                                                                progressBarMigration.Value = i;
                                                                labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + MapiMessage.Subject.ToString() + ")\n";
                                                            });
                                                        }
                                                        else
                                                        {
                                                            labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + MapiMessage.Subject.ToString() + ")\n";
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {

                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                break;
                            case "pst->mht":


                                foreach (var selectFolderItem in FolderList)
                                {

                                    if (selectFolderItem.TreeNode.Checked)
                                    {
                                        var folderInfo = objPstSource.GetFolderById(selectFolderItem.folderInfo.EntryId);

                                        string Folderpath = RemovePathSeparators(folderInfo.RetrieveFullPath().ToString());

                                        string curPath = targetFolderPath + @"\" + Folderpath;

                                        System.IO.Directory.CreateDirectory(curPath);

                                        try
                                        {
                                            MessageInfoCollection messageInfoCollection = null;
                                            messageInfoCollection = folderInfo.GetContents();
                                            if (linkLabelFolderPath.InvokeRequired)
                                            {
                                                linkLabelFolderPath.Invoke((MethodInvoker)delegate
                                                {
                                                    progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                    linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath().ToString() + ")\n";
                                                });
                                            }
                                            else
                                            {
                                                progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath().ToString() + ")\n";
                                            }

                                            if (messageInfoCollection.Count > 0)
                                            {
                                                int i = 0, counter = messageInfoCollection.Count;

                                                foreach (MessageInfo objMessageInfo in messageInfoCollection)
                                                {
                                                    i++;

                                                    if (SoftwareAs != "client_then_server" && i > 30)
                                                    {
                                                        break;
                                                    }
                                                    try
                                                    {
                                                        MapiMessage pstMessage = objPstSource.ExtractMessage(objMessageInfo);

                                                        if (!pstMessage.MessageClass.ToLower().Contains("ipf.task.request") && !pstMessage.MessageClass.ToLower().Contains("ipf.calendar") && !pstMessage.MessageClass.ToLower().Contains("ma") && !pstMessage.MessageClass.ToLower().Contains("ipm.schedule") && !pstMessage.MessageClass.ToLower().Contains("ipm.note"))
                                                        {
                                                            string FILENAME1 = EmlFileName(curPath, pstMessage.Subject, i);

                                                            pstMessage.Save(curPath + @"\" + FILENAME1 + ".eml", SaveOptions.DefaultEml);

                                                            string tmpPath = System.IO.Path.GetTempPath();
                                                            string BodyType = "", Body = "";

                                                            if (pstMessage.BodyType == BodyContentType.Html)
                                                            {
                                                                tmpPath = tmpPath + ".html";
                                                                BodyType = "text/html";
                                                                Body = pstMessage.BodyHtml;
                                                            }
                                                            else if (pstMessage.BodyType == BodyContentType.PlainText)
                                                            {
                                                                tmpPath = tmpPath + ".txt";
                                                                BodyType = "text/plain";
                                                                Body = pstMessage.Body;
                                                            }
                                                            else
                                                            {
                                                                tmpPath = tmpPath + ".html";
                                                                BodyType = "text/RTF";
                                                                Body = pstMessage.BodyRtf;
                                                            }

                                                            string AttachmentPath = "";
                                                            if (pstMessage.Attachments.Count > 0)
                                                            {

                                                                foreach (MapiAttachment oAttachm in pstMessage.Attachments)
                                                                {
                                                                    try
                                                                    {
                                                                        string tmpAttachmentPath = System.IO.Path.GetTempPath() + System.IO.Path.GetFileName(oAttachm.FileName);
                                                                        SaveByteArrayToFile(tmpAttachmentPath, oAttachm.BinaryData);

                                                                        AttachmentPath = AttachmentPath + tmpAttachmentPath + ";";
                                                                    }
                                                                    catch
                                                                    {

                                                                    }
                                                                }
                                                            }

                                                            string FromAddress = pstMessage.SenderName;
                                                            if (pstMessage.SenderEmailAddress != "" && pstMessage.SenderEmailAddress != null)
                                                            {
                                                                FromAddress = FromAddress + " " + pstMessage.SenderEmailAddress + ">";
                                                            }
                                                            string ToAddress, CCAddress, BCCAddress;
                                                            ToAddress = CCAddress = BCCAddress = "";
                                                            foreach (MapiRecipient Recipients in pstMessage.Recipients)
                                                            {
                                                                if (Recipients.RecipientType == MapiRecipientType.MAPI_TO)
                                                                {
                                                                    ToAddress += Recipients.DisplayName + " " + Recipients.EmailAddress + ";";
                                                                }
                                                                if (Recipients.RecipientType == MapiRecipientType.MAPI_CC)
                                                                {
                                                                    CCAddress += Recipients.DisplayName + " " + Recipients.EmailAddress + ";";
                                                                }
                                                                if (Recipients.RecipientType == MapiRecipientType.MAPI_BCC)
                                                                {
                                                                    BCCAddress += Recipients.DisplayName + " " + Recipients.EmailAddress + ";";
                                                                }
                                                            }

                                                            string outputPath = CreateEMLFile(curPath + @"\" + FILENAME1 + ".eml", pstMessage.Headers.ToString(), Body, BodyType, AttachmentPath, FromAddress, ToAddress, CCAddress, BCCAddress, pstMessage.DeliveryTime.ToString(), pstMessage.Subject);

                                                        }

                                                        if (labelCur.InvokeRequired)
                                                        {
                                                            labelCur.Invoke((MethodInvoker)delegate
                                                            {
                                                                progressBarMigration.Value = i;
                                                                labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + pstMessage.Subject.ToString() + ")\n";
                                                            });
                                                        }
                                                        else
                                                        {
                                                            labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + pstMessage.Subject.ToString() + ")\n";
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {

                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                break;
                        }

                    }
                    finally
                    {
                        if (objPstSource != null)
                            objPstSource.Dispose();
                    }

                    if (buttonConvert.InvokeRequired)
                    {
                        buttonConvert.Invoke(new MethodInvoker(EnableConvertButton));
                    }
                    else
                    {
                        buttonConvert.Enabled = true;
                        MessageBox.Show("Process Completed", "Outlook Migration");
                    }

                    ClosePstFile();

                }
                catch (Exception EX)
                {
                    buttonConvert.Invoke((MethodInvoker)delegate
                    {
                        buttonConvert.Enabled = true;
                        MessageBox.Show(EX.Message);
                    });
                }


            }
        }

        // The subject of item number i as a file name in curPath, without ".eml": the characters a file
        // name can't hold are dropped, and a name that is already taken gets "_" and the item number.
        string EmlFileName(string curPath, string subject, int i)
        {
            string FILENAME = subject.Replace("/", "").Replace(@"\", "").Replace(@"""", "").Replace(":", "").Replace("?", "").Replace("*", "").Replace("<", "").Replace(">", "").Replace("|", "");
            if (File.Exists(curPath + @"\" + FILENAME + ".eml"))
            {
                FILENAME = FILENAME + "_" + i;
            }
            return FILENAME;
        }
    }
}
