// Replacement for LumiSoft.Net's MIME classes (not served): the members CreateEMLFile calls,
// handing the MIME writing to MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumiSoft.Net.Mime
{
    public enum MediaType_enum { Text_plain, Text_html, Multipart_mixed, Application_octet_stream }

    public enum ContentDisposition_enum { Inline, Attachment }

    public enum ContentTransferEncoding_enum { QuotedPrintable, Base64 }

    public class MailboxAddress
    {
        internal readonly string Name, EmailAddress;

        public MailboxAddress(string emailAddress) : this("", emailAddress) { }

        public MailboxAddress(string displayName, string emailAddress)
        {
            Name = displayName;
            EmailAddress = emailAddress;
        }
    }

    public class AddressList
    {
        internal readonly List<MailboxAddress> Mailboxes = new List<MailboxAddress>();

        public void Add(MailboxAddress address) { Mailboxes.Add(address); }
    }

    public class MimeEntityCollection
    {
        internal readonly List<MimeEntity> Entities = new List<MimeEntity>();

        public MimeEntity Add()
        {
            var entity = new MimeEntity();
            Entities.Add(entity);
            return entity;
        }
    }

    public class MimeEntity
    {
        byte[] data = new byte[0];

        public AddressList From, To, Cc, Bcc;
        public DateTime Date;
        public string Subject;
        public MediaType_enum ContentType;
        public ContentTransferEncoding_enum ContentTransferEncoding;
        public ContentDisposition_enum? ContentDisposition;
        public string ContentDisposition_FileName;
        public readonly MimeEntityCollection ChildEntities = new MimeEntityCollection();

        /// <summary>
        /// Write-only in this stub; in LumiSoft DataText can also be read back.
        /// </summary>
        public string DataText { set { data = Encoding.UTF8.GetBytes(value); } }

        public void DataFromFile(string path) { data = File.ReadAllBytes(path); }

        internal MimeKit.MimeEntity ToMimeKit()
        {
            string name = ContentType.ToString().ToLowerInvariant();
            int cut = name.IndexOf('_');
            var type = new MimeKit.ContentType(name.Substring(0, cut), name.Substring(cut + 1).Replace('_', '-'));
            if (ContentType == MediaType_enum.Multipart_mixed)
            {
                var multipart = new MimeKit.Multipart(type.MediaSubtype);
                foreach (MimeEntity child in ChildEntities.Entities) multipart.Add(child.ToMimeKit());
                return multipart;
            }
            if (type.MediaType == "text") type.Charset = "utf-8";
            var part = new MimeKit.MimePart(type)
            {
                Content = new MimeKit.MimeContent(new MemoryStream(data)),
                ContentTransferEncoding = ContentTransferEncoding == ContentTransferEncoding_enum.Base64
                    ? MimeKit.ContentEncoding.Base64 : MimeKit.ContentEncoding.QuotedPrintable
            };
            if (ContentDisposition != null)
                part.ContentDisposition = new MimeKit.ContentDisposition(ContentDisposition.ToString().ToLowerInvariant()) { FileName = ContentDisposition_FileName };
            return part;
        }
    }

    public class Mime
    {
        public readonly MimeEntity MainEntity = new MimeEntity();

        public void ToFile(string path)
        {
            var message = new MimeKit.MimeMessage();
            Copy(MainEntity.From, message.From);
            Copy(MainEntity.To, message.To);
            Copy(MainEntity.Cc, message.Cc);
            Copy(MainEntity.Bcc, message.Bcc);
            if (MainEntity.Date != default(DateTime)) message.Date = MainEntity.Date;
            message.Subject = MainEntity.Subject ?? "";
            message.Body = MainEntity.ToMimeKit();
            message.WriteTo(path);
        }

        static void Copy(AddressList addresses, MimeKit.InternetAddressList list)
        {
            if (addresses == null) return;
            foreach (MailboxAddress mailbox in addresses.Mailboxes) list.Add(new MimeKit.MailboxAddress(mailbox.Name, mailbox.EmailAddress));
        }
    }
}
