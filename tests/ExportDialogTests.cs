/*
 * Drives the export dialog end to end: each test writes a small source store into a fresh temp
 * folder, builds the dialog with the program's CreateDialog, sets its private target folder,
 * clicks a mode and Start, and pumps messages while a timer answers each message box, then reads
 * back the written store or .eml files. Tests run one at a time because Run treats any newly
 * visible form in the process-wide Application.OpenForms as a box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookRecovery.Tests
{
    public class ExportDialogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own random folder and
        /// target directory.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
        readonly string target;

        public ExportDialogTests()
        {
            target = Directory.CreateDirectory(Path.Combine(dir, "target")).FullName;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // Writes Mailbox.pst with the given folders (path => messages) and returns its path.
        string Source(params (string path, MapiMessage[] messages)[] folders)
        {
            string path = Path.Combine(dir, "Mailbox.pst");
            using (PersonalStorage store = PersonalStorage.Create(path, FileFormatVersion.Unicode))
            {
                foreach (var folder in folders)
                {
                    FolderInfo info = store.RootFolder;
                    // Each path is walked name by name, reusing a folder already there or creating
                    // it, so ("Inbox/Sub", ...) makes Inbox and then Sub inside it.
                    foreach (string name in folder.path.Split('/'))
                        info = info.EnumerateFolders().FirstOrDefault(f => f.DisplayName == name) ?? info.AddSubFolder(name);
                    foreach (MapiMessage message in folder.messages) info.AddMessage(message);
                }
            }
            return path;
        }

        static MapiMessage[] Mails(int count, string prefix = "m")
        {
            // Mails(3) gives subjects m00, m01 and m02 with bodies body 0 to body 2; the two-digit
            // format keeps the sort in Subjects numeric up to 99 items.
            return Enumerable.Range(0, count).Select(i => new MapiMessage { Subject = prefix + i.ToString("00"), Body = "body " + i }).ToArray();
        }

        // Builds the dialog through the start's own code: all folders checked, or only those named.
        static ExportOutlookRecovery Dialog(string sourcePath, params string[] checkedPaths)
        {
            // The arguments are the source path followed by the checked paths, so Dialog(path)
            // checks every folder; Program and CreateDialog are not public, hence reflection.
            return (ExportOutlookRecovery)typeof(ExportOutlookRecovery).Assembly.GetType("OutlookRecovery.Program")
                .GetMethod("CreateDialog", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { sourcePath }.Concat(checkedPaths).ToArray() });
        }

        static T Field<T>(object dialog, string name)
        {
            // Reads a private instance field, such as a designer control, of the given type.
            return (T)typeof(ExportOutlookRecovery).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        }

        // Shows the dialog, runs `click` and pumps messages until `done`, answering every message box
        // with `answer`; returns the captions of the boxes in the order they were shown.
        static List<string> Run(Form dialog, Action click, DialogResult answer, Func<List<string>, bool> done)
        {
            var boxes = new List<string>();
            dialog.Show();
            // Forms open before the click, the dialog among them, start in answered, so only forms
            // appearing later count as boxes.
            var answered = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // answered.Add is false for a form seen on an earlier tick, so each box is
                    // recorded once; setting DialogResult closes a modal box.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && answered.Add(f)).ToList())
                    {
                        boxes.Add(box.Text);
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                // When click shows a modal box itself, the timer keeps ticking in that box's
                // message loop, so click still returns.
                click();
                // The wait ends when done holds or after 30 seconds, so a missing box fails an
                // assert instead of hanging.
                DateTime until = DateTime.Now.AddSeconds(30);
                while (!done(boxes) && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            return boxes;
        }

        // Picks the mode through its radio button, sets the folder Browse.. would, and clicks Start.
        List<string> Start(ExportOutlookRecovery dialog, string radio)
        {
            typeof(ExportOutlookRecovery).GetField("targetFolderPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, target);
            return Run(dialog, () =>
            {
                Field<RadioButton>(dialog, radio).PerformClick();
                Field<Button>(dialog, "buttonConvert").PerformClick();
            }, DialogResult.OK, boxes => boxes.Contains("Outlook Migration"));
        }

        static string[] Subjects(PersonalStorage store, string path)
        {
            // Sorted so the asserts don't depend on the order messages were stored or copied.
            return store.GetFolderById(path).GetContents().Select(info => store.ExtractMessage(info).Subject).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void PstModeCopiesCheckedFoldersIntoNewStoreWithStandardFolders()
        {
            string source = Source(("Inbox", Mails(2)), ("Inbox/Sub", Mails(1, "s")), ("Other", Mails(1, "o")));
            using (PersonalStorage store = PersonalStorage.FromFile(source))
            {
                // Empty folders are added with a class of their own and with none, at the root and
                // under Inbox; Other stays unchecked.
                store.RootFolder.AddSubFolder("Meetings", "IPF.Appointment");
                store.RootFolder.AddSubFolder("Archive", "");
                store.GetFolderById("Inbox").AddSubFolder("Calendar", "");
            }
            var dialog = Dialog(source, "Inbox", "Inbox/Sub", "Meetings", "Archive", "Inbox/Calendar");

            List<string> boxes = Start(dialog, "radioPST");

            Assert.Contains("Outlook Migration", boxes);
            using (PersonalStorage store = PersonalStorage.FromFile(Path.Combine(target, "Mailbox.pst")))
            {
                // The new store's name is the source file name without its extension, as
                // CreateDialog sets it.
                Assert.Equal("Mailbox", store.RootFolder.DisplayName);
                // Other is missing because it was unchecked; the root Calendar is one of the
                // standard folders the export creates, since the checked Calendar sits under
                // Inbox.
                Assert.Equal(new[] { "Archive", "Calendar", "Contacts", "Drafts", "Inbox", "Journal", "Meetings", "Sent Items", "Tasks" },
                    store.RootFolder.EnumerateFolders().Select(f => f.DisplayName).OrderBy(n => n));
                Assert.Equal(new[] { "m00", "m01" }, Subjects(store, "Inbox"));
                Assert.Equal(new[] { "s00" }, Subjects(store, "Inbox/Sub"));
                // A folder keeps its class; one without a class gets that of its name, else mail.
                Assert.Equal(new[] { "IPF.Note", "IPF.Appointment", "IPF.Note", "IPF.Appointment" },
                    new[] { "Inbox/Sub", "Meetings", "Archive", "Inbox/Calendar" }.Select(f => store.GetFolderById(f).ContainerClass));
            }
        }

        [Fact]
        public void PstModeLeavesAnExistingStoreAndWritesOneWithADateSuffix()
        {
            var dialog = Dialog(Source(("Inbox", Mails(1))));
            string existing = Path.Combine(target, "Mailbox.pst");
            // A file already at the export's name must keep its content while the export picks
            // another name starting with Mailbox.
            File.WriteAllText(existing, "old");

            Start(dialog, "radioPST");

            Assert.Equal("old", File.ReadAllText(existing));
            string made = Directory.GetFiles(target).Single(f => f != existing);
            Assert.StartsWith("Mailbox", Path.GetFileName(made));
            using (PersonalStorage store = PersonalStorage.FromFile(made))
                Assert.Equal(new[] { "m00" }, Subjects(store, "Inbox"));
        }

        [Fact]
        public void EmlModeWritesEachMessageUnderItsFolderPath()
        {
            // The subject holds characters that Windows file names reject; the asserted name
            // abcde.eml shows they are dropped, and the repeated subject becomes abcde_2.eml.
            var message = new MapiMessage { Subject = "a/b\\c\"d:e?*<>|", Body = "Hello there" };
            var again = new MapiMessage { Subject = message.Subject, Body = "Same subject" };
            var dialog = Dialog(Source(("Inbox/Sub", new[] { message, again })));

            Start(dialog, "radioEML");

            // In EML mode the folder path becomes nested directories: Inbox/Sub is written under
            // target/Inbox/Sub.
            MimeKit.MimeMessage eml = MimeKit.MimeMessage.Load(Path.Combine(target, "Inbox", "Sub", "abcde.eml"));
            Assert.Equal(message.Subject, eml.Subject);
            Assert.Contains("Hello there", eml.TextBody);
            Assert.Contains("Same subject", MimeKit.MimeMessage.Load(Path.Combine(target, "Inbox", "Sub", "abcde_2.eml")).TextBody);
        }

        [Fact]
        public void MsgModeBuildsEmlForItemsThatAreNotMailWithAddressesBodyAndAttachment()
        {
            var appointment = new MapiMessage
            {
                Subject = "Meeting", MessageClass = "IPM.Appointment", Body = "Room 4",
                SenderName = "Bob Smith", SenderEmailAddress = "bob@example.com", DeliveryTime = new DateTime(2026, 12, 2, 10, 0, 0)
            };
            appointment.Recipients.Add(new MapiRecipient { DisplayName = "Eve", EmailAddress = "eve@example.com", RecipientType = MapiRecipientType.MAPI_TO });
            appointment.Recipients.Add(new MapiRecipient { DisplayName = "Carl", EmailAddress = "carl@example.com", RecipientType = MapiRecipientType.MAPI_CC });
            appointment.Attachments.Add(new MapiAttachment { FileName = "agenda.txt", BinaryData = new byte[] { 65, 66 } });
            // Work/Calendar holds the full appointment, a mail with the default IPM.Note class,
            // and a bodiless appointment with the same subject.
            var dialog = Dialog(Source(("Work/Calendar", new[] { appointment, new MapiMessage { Subject = "Mail" }, new MapiMessage { Subject = "Meeting", MessageClass = "IPM.Appointment" } })));

            Start(dialog, "radioMSG");

            // In MSG mode the folder path is joined without a separator, so Work/Calendar becomes
            // the single directory WorkCalendar.
            string folder = Path.Combine(target, "WorkCalendar");
            Assert.False(File.Exists(Path.Combine(folder, "Mail.eml")));
            // Only the two appointments are written: Meeting.eml and a second file for the
            // repeated subject, whose name is not checked.
            Assert.Equal(2, Directory.GetFiles(folder).Length);
            MimeKit.MimeMessage eml = MimeKit.MimeMessage.Load(Path.Combine(folder, "Meeting.eml"));
            // From is built from the sender fields; MAPI_TO recipients go to To and MAPI_CC
            // recipients to Cc.
            Assert.Equal(new[] { "Bob Smith bob@example.com" }, eml.From.Mailboxes.Select(m => m.Name + " " + m.Address));
            Assert.Equal(new[] { "Eve eve@example.com" }, eml.To.Mailboxes.Select(m => m.Name + " " + m.Address));
            Assert.Equal(new[] { "Carl carl@example.com" }, eml.Cc.Mailboxes.Select(m => m.Name + " " + m.Address));
            Assert.Equal("Meeting", eml.Subject);
            Assert.Contains("Room 4", eml.TextBody);
            // CreateEMLFile writes attachments as application/octet-stream.
            var attachment = (MimeKit.MimePart)eml.Attachments.Single();
            Assert.Equal("agenda.txt", attachment.FileName);
            Assert.Equal("application/octet-stream", attachment.ContentType.MimeType);
            var content = new MemoryStream();
            attachment.Content.DecodeTo(content);
            Assert.Equal(new byte[] { 65, 66 }, content.ToArray());
        }

        [Fact]
        public void TrialCopiesAtMostThirtyItemsAFolder()
        {
            // 31 messages in one folder, one more than the trial allows.
            var dialog = Dialog(Source(("Inbox", Mails(31))));

            List<string> boxes = Start(dialog, "radioEML");

            Assert.Equal(30, Directory.GetFiles(Path.Combine(target, "Inbox")).Length);
            Assert.Equal(new[] { "", "Outlook Migration" }, boxes);
        }

        [Fact]
        public void MissingOrUnreadableSourceWritesNothingAndLeavesStartEnabled()
        {
            var dialog = Dialog(Source(("Inbox", Mails(1))));
            dialog.SourceOSTPath = Path.Combine(dir, "missing.pst");
            typeof(ExportOutlookRecovery).GetField("targetFolderPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, target);

            // ExportWorker_DoWork is called directly with null sender and arguments; done is true
            // at once, so an empty list means the call raised no box, as a modal box would be
            // answered inside it.
            List<string> boxes = Run(dialog, () => typeof(ExportOutlookRecovery).GetMethod("ExportWorker_DoWork", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(dialog, new object[] { null, null }), DialogResult.OK, b => true);

            Assert.Empty(boxes);
            Assert.Empty(Directory.GetFileSystemEntries(target));
            Assert.True(Field<Button>(dialog, "buttonConvert").Enabled);

            // The assignment points SourceOSTPath at a file that exists but does not parse as a
            // store; this time Start is clicked.
            File.WriteAllText(dialog.SourceOSTPath = Path.Combine(dir, "corrupt.pst"), "not a store");
            boxes = Run(dialog, Field<Button>(dialog, "buttonConvert").PerformClick, DialogResult.OK, b => b.Count == 2);

            Assert.Equal(2, boxes.Count); // the trial notice, then the error
            Assert.Empty(Directory.GetFileSystemEntries(target));
            Assert.True(Field<Button>(dialog, "buttonConvert").Enabled);
        }

        [Fact]
        public void ExitClosesTheDialogOnlyWhenTheUserAnswersYes()
        {
            var dialog = Dialog(Source(("Inbox", Mails(1))));
            Button exit = Field<Button>(dialog, "buttonExit");

            // Answering No must leave the dialog shown; answering Yes closes it, and closing a
            // modeless form disposes it.
            Run(dialog, exit.PerformClick, DialogResult.No, b => true);
            Assert.True(dialog.Visible);

            Run(dialog, exit.PerformClick, DialogResult.Yes, b => true);
            Assert.True(dialog.IsDisposed);
        }
    }
}
