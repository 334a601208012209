/*
 * Makes sure a source folder path exists in the destination PST, creating missing levels, and
 * returns the full path of the deepest folder reached. The path is split on the platform separator
 * and walked from the root folder of objNewPST, one level per name. Missing levels are created
 * with a container class taken from the source class or, when that is empty, chosen from the
 * folder name.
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
        string CreatePstFolderPath(string path, string containerClass)
        {
            string[] folderNames = path.Split(System.IO.Path.DirectorySeparatorChar);

            // Variant classes map to the base class used when creating folders, e.g.
            // "IPF.Contact.MOC" to "IPF.Contact" and "IPF.Calendar" to "IPF.Appointment"; other
            // values pass through as given.
            if (containerClass == "IPF.Contact" || containerClass == "IPF.Contact.MOC")
            {
                containerClass = "IPF.Contact";
            }
            else if (containerClass == "IPF.Appointment.MOC" || containerClass == "IPF.Calendar")
            {
                containerClass = "IPF.Appointment";
            }
            else if (containerClass == "IPF.Journal" || containerClass == "IPF.Task.Request")
            {
                containerClass = "IPF.Journal";
            }


            FolderInfo subFolder = objNewPST.RootFolder;

            foreach (string folderName in folderNames)
            {
                if (objNewPST != null)
                {
                    // A failure at one level is swallowed and the walk goes on from the last
                    // folder reached, so the returned path can stop short of the requested one.
                    try
                    {
                        IEnumerable<FolderInfo> subFolders = subFolder.EnumerateFolders();
                        bool folderFound = false;

                        // The whole list is scanned, so when two children share the name, the last
                        // one wins.
                        foreach (FolderInfo folder in subFolders)
                        {
                            if (folder.DisplayName == folderName)
                            {
                                folderFound = true;
                                subFolder = folder;
                            }
                        }

                        if (!folderFound)
                        {
                            // Once chosen here, containerClass is no longer empty, so deeper
                            // missing levels reuse it: with an empty class, "Contacts\Old" creates
                            // both folders as IPF.Contact.
                            if (containerClass == "")
                            {
                                if (folderName == "Contacts")
                                {
                                    containerClass = "IPF.Contact";
                                }
                                else if (folderName == "Tasks")
                                {
                                    containerClass = "IPF.Task";
                                }
                                else if (folderName == "Calendar")
                                {
                                    containerClass = "IPF.Appointment";
                                }
                                else if (folderName == "Notes")
                                {
                                    containerClass = "IPF.StickyNote";
                                }
                                else if (folderName == "Journal")
                                {
                                    containerClass = "IPF.Journal";
                                }
                                else if (folderName == "Sent Items")
                                {
                                    containerClass = "IPF.Note";
                                }
                                else
                                {
                                    containerClass = "IPF.Note";
                                }
                            }
                            subFolder = subFolder.AddSubFolder(folderName, containerClass);
                        }
                    }
                    catch
                    {

                    }
                }
            }

            return subFolder.RetrieveFullPath();
        }
    }
}
