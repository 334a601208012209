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
        string CreatePstFolderPath(string path, string ClassType)
        {
            string[] arya = path.Split(System.IO.Path.DirectorySeparatorChar);

            if (ClassType == "IPF.Contact" || ClassType == "IPF.Contact.MOC")
            {
                ClassType = "IPF.Contact";
            }
            else if (ClassType == "IPF.Appointment.MOC" || ClassType == "IPF.Calendar")
            {
                ClassType = "IPF.Appointment";
            }
            else if (ClassType == "IPF.Journal" || ClassType == "IPF.Task.Request")
            {
                ClassType = "IPF.Journal";
            }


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
                            if (ClassType == "")
                            {
                                if (str == "Contacts")
                                {
                                    ClassType = "IPF.Contact";
                                }
                                else if (str == "Tasks")
                                {
                                    ClassType = "IPF.Task";
                                }
                                else if (str == "Calendar")
                                {
                                    ClassType = "IPF.Appointment";
                                }
                                else if (str == "Notes")
                                {
                                    ClassType = "IPF.StickyNote";
                                }
                                else if (str == "Journal")
                                {
                                    ClassType = "IPF.Journal";
                                }
                                else if (str == "Sent Items")
                                {
                                    ClassType = "IPF.Note";
                                }
                                else
                                {
                                    ClassType = "IPF.Note";
                                }
                            }
                            _subFolder = _subFolder.AddSubFolder(str, ClassType);
                        }
                    }
                    catch
                    {

                    }
                }
            }

            return _subFolder.RetrieveFullPath();
        }
    }
}
