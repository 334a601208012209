/*
 * Runs an export on a BackgroundWorker thread. It opens the source PST at SourceOSTPath, then for
 * each folder in FolderList whose tree node is checked it reads the folder's messages and, by
 * Email_Format, either copies them into a destination PST, saves them as .eml files in a matching
 * directory tree, or saves them in one flat directory per folder as .eml files rebuilt through
 * CreateEMLFile. Controls are changed through Invoke while off the UI thread; the progress bar and
 * labels are updated per message, and the Convert button is disabled for the run and enabled at
 * the end. Per-message and per-folder errors are swallowed so one bad item does not stop the run.
 */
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
            // When the source file is missing the method returns at once, with no message and the
            // button left as it was.
            if (File.Exists(SourceOSTPath))
            {
                try
                {
                    // DoWork runs on a thread-pool thread, so InvokeRequired is normally true and
                    // the change is marshalled to the UI thread.
                    if (buttonConvert.InvokeRequired)
                    {
                        buttonConvert.Invoke(new MethodInvoker(DisableConvertButton));
                    }
                    else
                    {
                        buttonConvert.Enabled = false;
                    }


                    // The source store stays open for the whole run and is disposed in the finally
                    // block below, whichever branch ran.
                    objPstSource = PersonalStorage.FromFile(SourceOSTPath);

                    try
                    {
                        // Email_Format is set by the radio and mode handlers; a value with no case
                        // here, such as "pst->pst", runs no branch, and the source is just closed.
                        switch (Email_Format)
                        {
                            case "client_only":
                                // NewPstPath builds the destination file path under
                                // targetFolderPath, adding a time stamp when the plain store name
                                // is taken, and CreatePstFile opens it into objNewPST, which the
                                // steps below write to.
                                CreatePstFile(NewPstPath(destinationPstPath), DestinationStoreName);
                                foreach (var selectFolderItem in FolderList)
                                {
                                    if (selectFolderItem.TreeNode.Checked)
                                    {
                                        // The entry id kept in the list item is looked up again in
                                        // the store opened by this run.
                                        var folderInfo = objPstSource.GetFolderById(selectFolderItem.folderInfo.EntryId);
                                        // The source folder's full path is recreated in the
                                        // destination with its container class, then
                                        // SelectPstFolder walks the same path to set
                                        // curFolderInfo, the folder that AddMessage writes to.
                                        CreatePstFolderPath(folderInfo.RetrieveFullPath(), folderInfo.ContainerClass);
                                        SelectPstFolder(folderInfo.RetrieveFullPath());

                                        try
                                        {
                                            // GetContents lists the folder's items as MessageInfo
                                            // entries; each full message is extracted one at a
                                            // time below.
                                            var messageInfoCollection = folderInfo.GetContents();

                                            if (linkLabelFolderPath.InvokeRequired)
                                            {
                                                linkLabelFolderPath.Invoke((MethodInvoker)delegate
                                                {
                                                    // Maximum is one more than the item count, so Value
                                                    // i, which runs from 1 to at most that count, stays
                                                    // below it; 10 items give Maximum 11 and a last
                                                    // Value of 10.
                                                    progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                    linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath() + ")\n";
                                                });
                                            }
                                            else
                                            {
                                                progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath() + ")\n";
                                            }

                                            if (messageInfoCollection.Count > 0)
                                            {
                                                // i is the 1-based item number used for progress
                                                // and, in the .eml modes, for file names; counter is
                                                // the folder's total.
                                                int i = 0, counter = messageInfoCollection.Count;

                                                foreach (MessageInfo messageInfo in messageInfoCollection)
                                                {
                                                    i++;
                                                    // Unless SoftwareAs is "client_then_server", each
                                                    // folder stops after 30 items: i becomes 31 on the
                                                    // 31st item and the loop breaks, so items 1 to 30
                                                    // are copied.
                                                    if (SoftwareAs != "client_then_server" && i > 30)
                                                    {
                                                        break;
                                                    }

                                                    try
                                                    {
                                                        // The full message is extracted from the source and
                                                        // added to curFolderInfo; a failure skips just this
                                                        // item.
                                                        MapiMessage mapiMessage = objPstSource.ExtractMessage(messageInfo);
                                                        curFolderInfo.AddMessage(mapiMessage);


                                                        if (labelCur.InvokeRequired)
                                                        {
                                                            labelCur.Invoke((MethodInvoker)delegate
                                                            {
                                                                progressBarMigration.Value = i;
                                                                labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + mapiMessage.Subject.ToString() + ")\n";
                                                            });
                                                        }
                                                        else
                                                        {
                                                            // On the UI thread only the label changes; the bar's
                                                            // Value is set only in the invoked branch.
                                                            labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + mapiMessage.Subject.ToString() + ")\n";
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

                                        // Files go under targetFolderPath in a directory tree that
                                        // mirrors the folder's full path; CreateDirectory makes
                                        // every missing level and does nothing when the directory
                                        // exists.
                                        string curPath = targetFolderPath + @"\" + folderInfo.RetrieveFullPath();

                                        System.IO.Directory.CreateDirectory(curPath);

                                        try
                                        {
                                            var messageInfoCollection = folderInfo.GetContents();

                                            if (linkLabelFolderPath.InvokeRequired)
                                            {
                                                linkLabelFolderPath.Invoke((MethodInvoker)delegate
                                                {
                                                    progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                    linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath() + ")\n";
                                                });
                                            }
                                            else
                                            {
                                                progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath() + ")\n";
                                            }

                                            if (messageInfoCollection.Count > 0)
                                            {
                                                int i = 0, counter = messageInfoCollection.Count;

                                                foreach (MessageInfo messageInfo in messageInfoCollection)
                                                {
                                                    i++;
                                                    if (SoftwareAs != "client_then_server" && i > 30)
                                                    {
                                                        break;
                                                    }

                                                    try
                                                    {

                                                        MapiMessage mapiMessage = objPstSource.ExtractMessage(messageInfo);
                                                        // EmlFileName turns the subject into a name that is
                                                        // free in curPath, adding "_" and i on a clash.
                                                        string fileName = EmlFileName(curPath, mapiMessage.Subject, i);


                                                        // Unlike the "pst->mht" branch, no SaveOptions are
                                                        // given, so Save's default format applies to this
                                                        // file.
                                                        mapiMessage.Save(curPath + @"\" + fileName + ".eml");

                                                        if (labelCur.InvokeRequired)
                                                        {
                                                            labelCur.Invoke((MethodInvoker)delegate
                                                            {
                                                                progressBarMigration.Value = i;
                                                                labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + mapiMessage.Subject.ToString() + ")\n";
                                                            });
                                                        }
                                                        else
                                                        {
                                                            labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + mapiMessage.Subject.ToString() + ")\n";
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

                                        // The folder's full path loses its separators, so each
                                        // folder gets one directory directly under
                                        // targetFolderPath; "Inbox\Old" becomes "InboxOld".
                                        string folderPath = RemovePathSeparators(folderInfo.RetrieveFullPath());

                                        string curPath = targetFolderPath + @"\" + folderPath;

                                        System.IO.Directory.CreateDirectory(curPath);

                                        try
                                        {
                                            var messageInfoCollection = folderInfo.GetContents();
                                            if (linkLabelFolderPath.InvokeRequired)
                                            {
                                                linkLabelFolderPath.Invoke((MethodInvoker)delegate
                                                {
                                                    progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                    linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath() + ")\n";
                                                });
                                            }
                                            else
                                            {
                                                progressBarMigration.Maximum = messageInfoCollection.Count + 1;
                                                linkLabelFolderPath.Text = "Total Item in Folder(" + folderInfo.RetrieveFullPath() + ")\n";
                                            }

                                            if (messageInfoCollection.Count > 0)
                                            {
                                                int i = 0, counter = messageInfoCollection.Count;

                                                foreach (MessageInfo messageInfo in messageInfoCollection)
                                                {
                                                    i++;

                                                    if (SoftwareAs != "client_then_server" && i > 30)
                                                    {
                                                        break;
                                                    }
                                                    try
                                                    {
                                                        MapiMessage mapiMessage = objPstSource.ExtractMessage(messageInfo);

                                                        // Only items whose lower-cased message class
                                                        // contains none of the listed substrings are
                                                        // written; the rest are still counted and shown in
                                                        // the progress display.
                                                        if (!mapiMessage.MessageClass.ToLower().Contains("ipf.task.request") && !mapiMessage.MessageClass.ToLower().Contains("ipf.calendar") && !mapiMessage.MessageClass.ToLower().Contains("ma") && !mapiMessage.MessageClass.ToLower().Contains("ipm.schedule") && !mapiMessage.MessageClass.ToLower().Contains("ipm.note"))
                                                        {
                                                            string fileName = EmlFileName(curPath, mapiMessage.Subject, i);

                                                            // Aspose.Email first writes the .eml with
                                                            // DefaultEml; CreateEMLFile below then writes to the
                                                            // same path with the message rebuilt from its parts.
                                                            mapiMessage.Save(curPath + @"\" + fileName + ".eml", SaveOptions.DefaultEml);

                                                            string BodyType = "", Body = "";

                                                            // Picks the body form that CreateEMLFile will write:
                                                            // HTML and plain text map to its two handled types,
                                                            // and any other body type is passed as "text/RTF"
                                                            // with the RTF body.
                                                            if (mapiMessage.BodyType == BodyContentType.Html)
                                                            {
                                                                BodyType = "text/html";
                                                                Body = mapiMessage.BodyHtml;
                                                            }
                                                            else if (mapiMessage.BodyType == BodyContentType.PlainText)
                                                            {
                                                                BodyType = "text/plain";
                                                                Body = mapiMessage.Body;
                                                            }
                                                            else
                                                            {
                                                                BodyType = "text/RTF";
                                                                Body = mapiMessage.BodyRtf;
                                                            }

                                                            string AttachmentPath = "";
                                                            if (mapiMessage.Attachments.Count > 0)
                                                            {

                                                                foreach (MapiAttachment attachment in mapiMessage.Attachments)
                                                                {
                                                                    try
                                                                    {
                                                                        // Each attachment is written to the system temp
                                                                        // folder under its own file name and its path is
                                                                        // appended with a trailing ";", so "a.txt" and
                                                                        // "b.pdf" give "<temp>a.txt;<temp>b.pdf;", whose
                                                                        // empty last entry CreateEMLFile skips; a failing
                                                                        // attachment is left out alone.
                                                                        string tmpAttachmentPath = System.IO.Path.GetTempPath() + System.IO.Path.GetFileName(attachment.FileName);
                                                                        SaveByteArrayToFile(tmpAttachmentPath, attachment.BinaryData);

                                                                        AttachmentPath = AttachmentPath + tmpAttachmentPath + ";";
                                                                    }
                                                                    catch
                                                                    {

                                                                    }
                                                                }
                                                            }

                                                            // The sender is encoded as "name address>" so
                                                            // CreateEMLFile can split off the last word as the
                                                            // address and strip the ">"; with no address only
                                                            // the name is passed.
                                                            string FromAddress = mapiMessage.SenderName;
                                                            if (mapiMessage.SenderEmailAddress != "" && mapiMessage.SenderEmailAddress != null)
                                                            {
                                                                FromAddress = FromAddress + " " + mapiMessage.SenderEmailAddress + ">";
                                                            }
                                                            string ToAddress, CCAddress, BCCAddress;
                                                            ToAddress = CCAddress = BCCAddress = "";
                                                            // Recipients are sorted by type into three
                                                            // semicolon-terminated lists of "display name
                                                            // address" entries, the form CreateEMLFile splits on
                                                            // ";" and on spaces.
                                                            foreach (MapiRecipient recipient in mapiMessage.Recipients)
                                                            {
                                                                if (recipient.RecipientType == MapiRecipientType.MAPI_TO)
                                                                {
                                                                    ToAddress += recipient.DisplayName + " " + recipient.EmailAddress + ";";
                                                                }
                                                                if (recipient.RecipientType == MapiRecipientType.MAPI_CC)
                                                                {
                                                                    CCAddress += recipient.DisplayName + " " + recipient.EmailAddress + ";";
                                                                }
                                                                if (recipient.RecipientType == MapiRecipientType.MAPI_BCC)
                                                                {
                                                                    BCCAddress += recipient.DisplayName + " " + recipient.EmailAddress + ";";
                                                                }
                                                            }

                                                            // The delivery time is passed as text in the current
                                                            // culture and parsed back by CreateEMLFile with
                                                            // DateTime.Parse under the same culture.
                                                            CreateEMLFile(curPath + @"\" + fileName + ".eml", mapiMessage.Headers.ToString(), Body, BodyType, AttachmentPath, FromAddress, ToAddress, CCAddress, BCCAddress, mapiMessage.DeliveryTime.ToString(), mapiMessage.Subject);

                                                        }

                                                        if (labelCur.InvokeRequired)
                                                        {
                                                            labelCur.Invoke((MethodInvoker)delegate
                                                            {
                                                                progressBarMigration.Value = i;
                                                                labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + mapiMessage.Subject.ToString() + ")\n";
                                                            });
                                                        }
                                                        else
                                                        {
                                                            labelCur.Text = "Current Processing Item: (" + i + ":Total Item in Folder(" + counter + ")" + ":" + mapiMessage.Subject.ToString() + ")\n";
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
                        // Runs even when a branch throws, so the source file is released before
                        // the outer catch reports the error.
                        if (objPstSource != null)
                            objPstSource.Dispose();
                    }

                    if (buttonConvert.InvokeRequired)
                    {
                        // EnableConvertButton also shows the completion message on the UI thread;
                        // the direct branch below shows the same message itself.
                        buttonConvert.Invoke(new MethodInvoker(EnableConvertButton));
                    }
                    else
                    {
                        buttonConvert.Enabled = true;
                        MessageBox.Show("Process Completed", "Outlook Migration");
                    }

                    // The destination PST is closed after the source; ClosePstFile ignores any
                    // exception from it, and the call is skipped when an error reaches the catch
                    // below.
                    ClosePstFile();

                }
                catch (Exception EX)
                {
                    // Any error that escapes the branches, including a source file that cannot be
                    // opened, re-enables the button and shows its message on the UI thread.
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
            string fileName = subject.Replace("/", "").Replace(@"\", "").Replace(@"""", "").Replace(":", "").Replace("?", "").Replace("*", "").Replace("<", "").Replace(">", "").Replace("|", "");
            if (File.Exists(curPath + @"\" + fileName + ".eml"))
            {
                // Example: subject "Re: a/b?" gives "Re ab"; if "Re ab.eml" already exists in
                // curPath, item 4 is named "Re ab_4".
                fileName = fileName + "_" + i;
            }
            return fileName;
        }
    }
}
