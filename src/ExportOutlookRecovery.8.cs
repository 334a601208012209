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
        string get_folder_path(string path, string ClassType)
        {
            string[] arya = path.Split(System.IO.Path.DirectorySeparatorChar);

            if (ClassType == "IPF.Appointment" || ClassType == "IPF.Task")
            {
                ClassType = "Tasks";
            }
            else if (ClassType == "IPF.Contact" || ClassType == "IPF.Contact.MOC")
            {
                ClassType = "Contacts";
            }
            else if (ClassType == "IPF.Appointment.MOC" || ClassType == "IPF.Calendar")
            {
                ClassType = "Calendar";
            }
            else if (ClassType == "IPF.Note" || ClassType == "IPF.StickyNote")
            {
                ClassType = "Notes";
            }
            else if (ClassType == "IPF.Journal" || ClassType == "IPF.Task.Request")
            {
                ClassType = "Journal";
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
                                    ClassType = "IPF.Note";
                                }
                                else if (str == "Notes")
                                {
                                    ClassType = "IPF.Note";
                                }
                                else if (str == "Journal")
                                {
                                    ClassType = "IPF.Journal";
                                }
                                else if (str == "Sent Items")
                                {
                                    ClassType = "IPF.Task";
                                }
                                else
                                {
                                    ClassType = "IPF.Contact";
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

            return objNewPST.RootFolder.RetrieveFullPath();
        }
    }
}
