// Stand-in for Aspose.Email, a PST/MAPI library that needs a paid licence: only the members the dialog calls.
// A store is one XML file (see README.md) that every change is written to at once; .eml files are written by MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Aspose.Email
{
    public class SaveOptions
    {
        public static readonly SaveOptions DefaultEml = new SaveOptions();
    }
}

namespace Aspose.Email.Mail
{
    public class HeaderCollection
    {
        [XmlText] public string Text = "";

        public override string ToString() { return Text; }
    }
}

namespace Aspose.Email.Outlook
{
    public enum BodyContentType { PlainText, Html, Rtf }

    public enum MapiRecipientType { MAPI_TO = 1, MAPI_CC = 2, MAPI_BCC = 3 }

    public class MapiRecipient
    {
        [XmlAttribute] public string DisplayName = "";
        [XmlAttribute] public string EmailAddress = "";
        [XmlAttribute] public MapiRecipientType RecipientType = MapiRecipientType.MAPI_TO;
    }

    public class MapiAttachment
    {
        [XmlAttribute] public string FileName = "";
        [XmlText] public byte[] BinaryData = new byte[0];
    }

    public class MapiMessage
    {
        [XmlAttribute] public string Subject = "";
        [XmlAttribute] public string MessageClass = "IPM.Note";
        [XmlAttribute] public string SenderName = "";
        [XmlAttribute] public string SenderEmailAddress = "";
        [XmlAttribute] public DateTime DeliveryTime;
        public Aspose.Email.Mail.HeaderCollection Headers = new Aspose.Email.Mail.HeaderCollection();
        public string Body = "";
        public string BodyHtml = "";
        public string BodyRtf = "";
        [XmlElement("Recipient")] public List<MapiRecipient> Recipients = new List<MapiRecipient>();
        [XmlElement("Attachment")] public List<MapiAttachment> Attachments = new List<MapiAttachment>();

        public BodyContentType BodyType
        {
            get
            {
                if (!string.IsNullOrEmpty(BodyHtml)) return BodyContentType.Html;
                if (!string.IsNullOrEmpty(BodyRtf)) return BodyContentType.Rtf;
                return BodyContentType.PlainText;
            }
        }

        public void Save(string path, SaveOptions options) { Save(path); }

        /// <summary>
        /// Writes a MIME message, as an .eml file holds, whatever the path's extension;
        /// Aspose.Email's MapiMessage.Save without options writes the Outlook MSG format instead.
        /// </summary>
        public void Save(string path)
        {
            var message = new MimeKit.MimeMessage();
            if (!string.IsNullOrEmpty(SenderEmailAddress))
                message.From.Add(new MimeKit.MailboxAddress(SenderName, SenderEmailAddress));
            foreach (MapiRecipient recipient in Recipients)
            {
                var list = recipient.RecipientType == MapiRecipientType.MAPI_CC ? message.Cc
                    : recipient.RecipientType == MapiRecipientType.MAPI_BCC ? message.Bcc : message.To;
                list.Add(new MimeKit.MailboxAddress(recipient.DisplayName, recipient.EmailAddress));
            }
            message.Date = DeliveryTime;
            message.Subject = Subject;
            var body = new MimeKit.BodyBuilder { TextBody = Body };
            if (BodyType == BodyContentType.Html) body.HtmlBody = BodyHtml;
            foreach (MapiAttachment attachment in Attachments)
                body.Attachments.Add(attachment.FileName, attachment.BinaryData);
            message.Body = body.ToMessageBody();
            message.WriteTo(path);
        }
    }
}

namespace Aspose.Email.Outlook.Pst
{
    using Aspose.Email.Outlook;

    public enum FileFormatVersion { Unicode }

    public enum StandardIpmFolder { Appointments, Contacts, SentMail, Inbox, Drafts, Journal, Tasks }

    public class MessageInfo
    {
        internal MapiMessage Message;
    }

    public class MessageInfoCollection : List<MessageInfo> { }

    [XmlRoot("Store")]
    public class FolderInfo
    {
        [XmlAttribute] public string DisplayName = "";
        [XmlAttribute] public string ContainerClass = "IPF.Note";
        [XmlElement("Folder")] public List<FolderInfo> Folders = new List<FolderInfo>();
        [XmlElement("Message")] public List<MapiMessage> Messages = new List<MapiMessage>();

        internal PersonalStorage Storage;
        internal FolderInfo Parent;

        /// <summary>
        /// The id here is the folder's path from the root; in Aspose.Email an entry id is an opaque
        /// MAPI identifier, so finding a folder by its path through GetFolderById works only in
        /// this stub.
        /// </summary>
        public string EntryId { get { return RetrieveFullPath(); } }

        public string RetrieveFullPath()
        {
            if (Parent == null) return "";
            string parentPath = Parent.RetrieveFullPath();
            return parentPath == "" ? DisplayName : parentPath + Path.DirectorySeparatorChar + DisplayName;
        }

        public MessageInfoCollection GetContents()
        {
            var contents = new MessageInfoCollection();
            foreach (MapiMessage message in Messages) contents.Add(new MessageInfo { Message = message });
            return contents;
        }

        public IEnumerable<FolderInfo> EnumerateFolders() { return Folders; }

        public FolderInfo AddSubFolder(string name) { return AddSubFolder(name, "IPF.Note"); }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            var folder = new FolderInfo { DisplayName = name, ContainerClass = containerClass };
            Folders.Add(folder.Link(Storage, this));
            Storage.Save();
            return folder;
        }

        public void AddMessage(MapiMessage message)
        {
            Messages.Add(message);
            Storage.Save();
        }

        internal FolderInfo Link(PersonalStorage storage, FolderInfo parent)
        {
            Storage = storage;
            Parent = parent;
            foreach (FolderInfo folder in Folders) folder.Link(storage, this);
            return this;
        }

        internal FolderInfo Find(string entryId)
        {
            if (EntryId == entryId) return this;
            foreach (FolderInfo folder in Folders)
            {
                FolderInfo found = folder.Find(entryId);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class PersonalStorage : IDisposable
    {
        static readonly XmlSerializer Serializer = new XmlSerializer(typeof(FolderInfo));
        readonly string path;

        PersonalStorage(string path, FolderInfo root)
        {
            this.path = path;
            RootFolder = root.Link(this, null);
        }

        public FolderInfo RootFolder { get; private set; }

        public PersonalStorage Store { get { return this; } }

        public static PersonalStorage FromFile(string path) { return FromFile(path, false); }

        /// <summary>
        /// The writable flag is ignored, so a store opened without it can still be changed; in
        /// Aspose.Email the flag decides whether the store is opened for writing.
        /// </summary>
        public static PersonalStorage FromFile(string path, bool writable)
        {
            using (var stream = File.OpenRead(path))
                return new PersonalStorage(path, (FolderInfo)Serializer.Deserialize(stream));
        }

        /// <summary>
        /// The version is ignored and an XML store is written; Aspose.Email creates a PST file in
        /// the given format.
        /// </summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            var storage = new PersonalStorage(path, new FolderInfo());
            storage.Save();
            return storage;
        }

        public void ChangeDisplayName(string name)
        {
            RootFolder.DisplayName = name;
            Save();
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder kind)
        {
            string containerClass = kind == StandardIpmFolder.Appointments ? "IPF.Appointment"
                : kind == StandardIpmFolder.Contacts ? "IPF.Contact"
                : kind == StandardIpmFolder.Tasks ? "IPF.Task"
                : kind == StandardIpmFolder.Journal ? "IPF.Journal" : "IPF.Note";
            return RootFolder.AddSubFolder(name, containerClass);
        }

        public FolderInfo GetFolderById(string entryId) { return RootFolder.Find(entryId); }

        public MapiMessage ExtractMessage(MessageInfo info) { return info.Message; }

        internal void Save()
        {
            using (var stream = File.Create(path))
                Serializer.Serialize(stream, RootFolder);
        }

        /// <summary>
        /// Does nothing here, as no file stays open between saves; Aspose.Email's Dispose releases
        /// the open store file.
        /// </summary>
        public void Dispose() { }
    }
}
