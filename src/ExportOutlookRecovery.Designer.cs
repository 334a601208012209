using System;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;
using Aspose.Email.Outlook.Pst;
using MarkupConverter;
using Aspose.Email;
using Aspose.Email.Mail;
using Redemption;
using System.Drawing;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportOutlookRecovery));
            this.radioPST = new System.Windows.Forms.RadioButton();
            this.radioMSG = new System.Windows.Forms.RadioButton();
            this.radioEML = new System.Windows.Forms.RadioButton();
            this.textTargetFolder = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.buttonConvert = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.linkLabel4 = new System.Windows.Forms.LinkLabel();
            this.progressBarMigration = new System.Windows.Forms.ProgressBar();
            this.labelCur = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.linkLabelFolderPath = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton1
            // 
            this.radioPST.AutoSize = true;
            this.radioPST.Checked = true;
            this.radioPST.Location = new System.Drawing.Point(16, 32);
            this.radioPST.Name = "radioButton1";
            this.radioPST.Size = new System.Drawing.Size(205, 17);
            this.radioPST.TabIndex = 0;
            this.radioPST.TabStop = true;
            this.radioPST.Text = "Client   -> Outlook (PST)";
            this.radioPST.UseVisualStyleBackColor = true;
            this.radioPST.CheckedChanged += new System.EventHandler(this.radioPST_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioMSG.AutoSize = true;
            this.radioMSG.Location = new System.Drawing.Point(272, 32);
            this.radioMSG.Name = "radioButton3";
            this.radioMSG.Size = new System.Drawing.Size(92, 17);
            this.radioMSG.TabIndex = 2;
            this.radioMSG.Text = "Client -> MSG";
            this.radioMSG.UseVisualStyleBackColor = true;
            this.radioMSG.CheckedChanged += new System.EventHandler(this.radioMSG_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioEML.AutoSize = true;
            this.radioEML.Location = new System.Drawing.Point(456, 32);
            this.radioEML.Name = "radioButton4";
            this.radioEML.Size = new System.Drawing.Size(94, 17);
            this.radioEML.TabIndex = 3;
            this.radioEML.Text = "Client -> EML";
            this.radioEML.UseVisualStyleBackColor = true;
            this.radioEML.CheckedChanged += new System.EventHandler(this.radioEML_CheckedChanged);
            // 
            // textDescription
            // 
            this.textTargetFolder.Enabled = false;
            this.textTargetFolder.Location = new System.Drawing.Point(11, 16);
            this.textTargetFolder.Multiline = true;
            this.textTargetFolder.Name = "textDescription";
            this.textTargetFolder.Size = new System.Drawing.Size(501, 32);
            this.textTargetFolder.TabIndex = 5;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioPST);
            this.groupBox1.Controls.Add(this.radioMSG);
            this.groupBox1.Controls.Add(this.radioEML);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(608, 64);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonBrowse);
            this.groupBox2.Controls.Add(this.textTargetFolder);
            this.groupBox2.Location = new System.Drawing.Point(11, 115);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(605, 56);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            // 
            // buttonDescription
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(520, 16);
            this.buttonBrowse.Name = "buttonDescription";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 32);
            this.buttonBrowse.TabIndex = 6;
            this.buttonBrowse.Text = "Browse..";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel2.Location = new System.Drawing.Point(15, 99);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(91, 13);
            this.linkLabel2.TabIndex = 13;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Target Folder Path:";
            // 
            // buttonConvert
            // 
            this.buttonConvert.Location = new System.Drawing.Point(224, 328);
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Size = new System.Drawing.Size(120, 40);
            this.buttonConvert.TabIndex = 14;
            this.buttonConvert.Text = "Start";
            this.buttonConvert.UseVisualStyleBackColor = true;
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(350, 328);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(85, 40);
            this.buttonExit.TabIndex = 15;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // linkLabel4
            // 
            this.linkLabel4.AutoSize = true;
            this.linkLabel4.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel4.Location = new System.Drawing.Point(15, 176);
            this.linkLabel4.Name = "linkLabel4";
            this.linkLabel4.Size = new System.Drawing.Size(40, 13);
            this.linkLabel4.TabIndex = 16;
            this.linkLabel4.TabStop = true;
            this.linkLabel4.Text = "Status";
            // 
            // progressBar
            // 
            this.progressBarMigration.Location = new System.Drawing.Point(16, 296);
            this.progressBarMigration.Name = "progressBar";
            this.progressBarMigration.Size = new System.Drawing.Size(600, 18);
            this.progressBarMigration.TabIndex = 17;
            // 
            // label2
            // 
            this.labelCur.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCur.Location = new System.Drawing.Point(15, 244);
            this.labelCur.Name = "label2";
            this.labelCur.Size = new System.Drawing.Size(601, 49);
            this.labelCur.TabIndex = 18;
            // 
            // linkLabel1
            // 
            this.linkLabelFolderPath.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelFolderPath.Location = new System.Drawing.Point(16, 208);
            this.linkLabelFolderPath.Name = "linkLabel1";
            this.linkLabelFolderPath.Size = new System.Drawing.Size(600, 23);
            this.linkLabelFolderPath.TabIndex = 19;
            this.linkLabelFolderPath.TabStop = true;
            this.linkLabelFolderPath.Text = "Folder Path:";
            // 
            // www
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(626, 379);
            this.ControlBox = false;
            this.Controls.Add(this.linkLabelFolderPath);
            this.Controls.Add(this.labelCur);
            this.Controls.Add(this.progressBarMigration);
            this.Controls.Add(this.linkLabel4);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonConvert);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "www";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Process PST file";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportOutlookRecovery_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
