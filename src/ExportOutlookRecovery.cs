/*
 * Holds the shared state and entry points of the export form. The caller supplies the source path,
 * the folders to export, the store name and the SoftwareAs mode through properties; the radio
 * handlers set Email_Format; and the Start button launches ExportWorker_DoWork on a
 * BackgroundWorker. Fields such as targetFolderPath, objNewPST and curFolderInfo carry state
 * between the browse button, the worker and the PST helpers.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;
using Aspose.Email.Outlook.Pst;
using System.Threading;
using MarkupConverter;
using Aspose.Email;
using Aspose.Email.Mail;
using Redemption;
using System.Collections.Generic;
using LumiSoft.Net.Mime;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        /// <summary>
        /// Email_Format picks the worker's branch ("client_only", "pst-&gt;eml" or "pst-&gt;mht");
        /// targetFolderPath is the output root chosen in buttonBrowse_Click.
        /// </summary>
        String Email_Format, targetFolderPath;
        Mime mimeMessage;
        Thread thThread;
        ThreadStart threadStart;
        private RDOSessionClass Session = null;
        private RDOMail Mail = null;
        private RDOContactItem Contact = null;
        private RDOAppointmentItem Appointment = null;
        private RDOTaskItem Task = null;
        RDOFolder Folder;
        RDOPstStore pstStore;

        /// <summary>
        /// objPstSource is the source store during a run, objNewPST the destination opened by
        /// CreatePstFile, and curFolderInfo the destination folder set by SelectPstFolder.
        /// </summary>
        PersonalStorage objPstSource;
        PersonalStorage objNewPST;
        FolderInfo curFolderInfo;
        string destinationPstPath = "";
        int folderIndex;

        string sourceFolderName, targetFolderName;
        /// <summary>
        /// cancelRequested is set to 0 when a run starts and to 1 by the Exit button.
        /// </summary>
        int cancelRequested, processedCount;
        string logFilePath;
        System.IO.StreamWriter logWriter;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton radioPST;
        private System.Windows.Forms.RadioButton radioMSG;
        private System.Windows.Forms.RadioButton radioEML;
        private System.Windows.Forms.TextBox textTargetFolder;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonConvert;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.LinkLabel linkLabel4;
        private System.Windows.Forms.ProgressBar progressBarMigration;
        private System.Windows.Forms.Label labelCur;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.LinkLabel linkLabelFolderPath;

        public ExportOutlookRecovery()
        {
            // Set here because the designer checks radioPST before attaching its handler, so that
            // handler does not set the default.
            Email_Format = "client_only";
            destinationPstPath = "";
            InitializeComponent();
        }
        private void radioMSG_CheckedChanged(object sender, EventArgs e)
        {
            Email_Format = "pst->mht";
        }

        /// <summary>
        /// Returns true when a COM type for the "Outlook.Application" ProgID resolves; otherwise it
        /// reads the Office subkeys under HKEY_CURRENT_USER and tries a versioned ProgID when a
        /// non-zero version was found, and any registry or lookup error gives false.
        /// </summary>
        private bool IsOutlookInstalled()
        {
            Type t = null;

            try
            {
                t = Type.GetTypeFromProgID("Outlook.Application", false);
                if (t == null)
                {
                    Microsoft.Win32.RegistryKey officeKey = null;

                    try
                    {
                        officeKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Office\\", false);

                        if (officeKey != null)
                        {
                            double versionFound = 0;
                            double min = 0;

                            String[] subInstalls = officeKey.GetSubKeyNames();

                            for (int i = 0; i < subInstalls.Length; i++)
                            {
                                if (min > versionFound)
                                {
                                    versionFound = min;
                                }
                            }

                            officeKey.Close();

                            if (versionFound != 0)
                            {
                                t = Type.GetTypeFromProgID("Outlook.Application." + versionFound.ToString().Replace(".0", "."), false);
                            }
                        }
                    }
                    catch
                    {
                        if (officeKey != null)
                        {
                            officeKey.Close();
                        }
                    }
                }
            }
            catch
            {

            }
            return (t != null);
        }
        void buttonConvert_Click(object sender, EventArgs e)
        {
            try
            {
                cancelRequested = 0;

                // A run starts only when a format is set and the button reads "Start"; otherwise
                // the form closes.
                if (Email_Format != "" && buttonConvert.Text == "Start")
                {
                    // The notice is skipped in "client_then_server" mode, the same mode that lifts
                    // the worker's 30-item limit per folder.
                    if (SoftwareAs != "client_then_server")
                    {
                        MessageBox.Show("An Outlook installation is required for processing PST Files. Outlook may prompt continuously for security access - this is by design. Once you grant access, the process resumes. You may greatly lower the number of prompts by selecting 'always allow'.");
                    }
                    try
                    {
                        // DoWork runs off the UI thread, which is why ExportWorker_DoWork marshals
                        // its control changes with Invoke.
                        System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                        bw.DoWork += new System.ComponentModel.DoWorkEventHandler(ExportWorker_DoWork);
                        bw.RunWorkerAsync();
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception EX)
            {
                MessageBox.Show(EX.Message);
            }
        }

        public TreeView treeView { get; set; }

        private string _SoftwareAs;

        /// <summary>
        /// Compared with "client_then_server" in buttonConvert_Click and ExportWorker_DoWork; any
        /// other value, including null, keeps the 30-item limit.
        /// </summary>
        public string SoftwareAs
        {
            get { return _SoftwareAs; }
            set { _SoftwareAs = value; }
        }

        private string _DestinationStoreName;

        /// <summary>
        /// Name of the destination store, used for the PST file name in NewPstPath and, when
        /// non-empty, set as the store's display name in CreatePstFile.
        /// </summary>
        public string DestinationStoreName
        {
            get { return _DestinationStoreName; }
            set { _DestinationStoreName = value; }
        }

        private string _SourceOSTPath;
        /// <summary>
        /// Path of the source store the worker opens; when no file exists there, the worker does
        /// nothing.
        /// </summary>
        public string SourceOSTPath
        {
            get { return _SourceOSTPath; }
            set { _SourceOSTPath = value; }
        }

        private List<clsFolderList> _FolderList;
        /// <summary>
        /// Folders offered for export; the worker handles only items whose TreeNode is checked and
        /// finds each source folder again by its folderInfo.EntryId.
        /// </summary>
        public List<clsFolderList> FolderList
        {
            get { return _FolderList; }
            set { _FolderList = value; }
        }

        private string _tempPath;
        public string tempPath
        {
            get { return _tempPath; }
            set { _tempPath = value; }
        }

        /// <summary>
        /// Called through Invoke from the worker so that the button changes on the UI thread.
        /// </summary>
        void DisableConvertButton()
        {
            buttonConvert.Enabled = false;
        }
        /// <summary>
        /// Also shows the completion message, which the worker's direct branch repeats so both
        /// paths end with it.
        /// </summary>
        void EnableConvertButton()
        {
            buttonConvert.Enabled = true;
            MessageBox.Show("Process Completed", "Outlook Migration");
        }
    }
}
