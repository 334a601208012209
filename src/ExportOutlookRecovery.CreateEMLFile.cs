/*
 * Builds one MIME message with the LumiSoft library and writes it to outputPath, returning that
 * path. Address strings arrive as semicolon-separated entries of the form "display name words
 * address>", as ExportWorker_DoWork builds them; each entry is split on spaces, the last word
 * becomes the address and the rest the display name. Attachments are read from semicolon-separated
 * file paths, and the body is added as one inline part. Each section sits in its own try block, so
 * a failure in one header, the attachments or the body drops the rest of that section while the
 * file is still written.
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
using System.Text.RegularExpressions;
using LumiSoft.Net.Mime;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        /// <summary>
        /// toAdd must not be null: it is used outside any inner try, so a null there reaches the
        /// outer catch and is rethrown, while null from, cc or bcc strings end inside their own try
        /// blocks.
        /// </summary>
        string CreateEMLFile(string outputPath, string header, string body, string bodyType, string attachmentPaths, string fromAdd, string toAdd, string ccAdd, string bccAdd, string sentDate, string subject)
        {
            string attachmentName = "";
            try
            {
                Mime mime = new Mime();
                MimeEntity entity = mime.MainEntity;
                // To is always given a list, even when it stays empty; From, Cc and Bcc get one
                // only when their string is non-empty.
                entity.To = new AddressList();

                toAdd.Trim();
                if (toAdd != "")
                {
                    try
                    {
                        // Example: "Team A a@b>;Team B c@d>;" splits into three entries, the last
                        // one empty and skipped below.
                        string[] addresses = System.Text.RegularExpressions.Regex.Split(toAdd, @";");

                        foreach (string address in addresses)
                        {
                            if (address != "")
                            {
                                string[] words = System.Text.RegularExpressions.Regex.Split(address, @" ");

                                int wordCount = words.Length;
                                string displayName = "", emailAddress = "";

                                // A single word, such as a bare address, becomes a mailbox with no
                                // display name.
                                if (wordCount == 1)
                                {
                                    entity.To.Add(new MailboxAddress(address));
                                }
                                else
                                {
                                    if (wordCount > 1)
                                    {
                                        // Example: "Help Desk x@y>" gives the words Help, Desk and
                                        // x@y>, so the display name is "Help Desk" and, once the
                                        // ">" is removed, the address is "x@y".
                                        displayName = string.Join(" ", words, 0, wordCount - 1);
                                        emailAddress = words[wordCount - 1];

                                        emailAddress = emailAddress.Replace(@">", "");
                                    }
                                    // When the name equals the address, as in "x@y x@y>", only the
                                    // address is stored.
                                    if (displayName == emailAddress)
                                    {
                                        entity.To.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        entity.To.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }





                // From follows the same split rules as To; ExportWorker_DoWork passes "SenderName
                // address>", or the name alone when the sender has no address.
                if (fromAdd != "")
                {
                    try
                    {
                        entity.From = new AddressList();

                        fromAdd.Trim();
                        String[] addresses = System.Text.RegularExpressions.Regex.Split(fromAdd, @";");

                        foreach (String address in addresses)
                        {
                            if (address != "")
                            {
                                String[] words = System.Text.RegularExpressions.Regex.Split(address, @" ");

                                int wordCount = words.Length;

                                if (wordCount == 1)
                                {
                                    entity.From.Add(new MailboxAddress(address));
                                }
                                else
                                {
                                    string displayName = "", emailAddress = "";
                                    if (wordCount > 1)
                                    {
                                        displayName = string.Join(" ", words, 0, wordCount - 1);
                                        emailAddress = words[wordCount - 1];

                                        emailAddress = emailAddress.Replace(@">", "");
                                    }
                                    if (displayName == emailAddress)
                                    {
                                        entity.From.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        entity.From.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }


                // Cc uses the same split rules as To.
                if (ccAdd != "")
                {
                    try
                    {
                        entity.Cc = new AddressList();

                        ccAdd.Trim();
                        String[] addresses = System.Text.RegularExpressions.Regex.Split(ccAdd, @";");

                        foreach (String address in addresses)
                        {
                            if (address != "")
                            {
                                String[] words = System.Text.RegularExpressions.Regex.Split(address, @" ");

                                int wordCount = words.Length;

                                if (wordCount == 1)
                                {
                                    entity.Cc.Add(new MailboxAddress(address));
                                }
                                else
                                {
                                    string displayName = "", emailAddress = "";
                                    if (wordCount > 1)
                                    {
                                        displayName = string.Join(" ", words, 0, wordCount - 1);
                                        emailAddress = words[wordCount - 1];

                                        emailAddress = emailAddress.Replace(@">", "");
                                    }
                                    if (displayName == emailAddress)
                                    {
                                        entity.Cc.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        entity.Cc.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Bcc uses the same split rules as To.
                if (bccAdd != "")
                {
                    try
                    {
                        entity.Bcc = new AddressList();

                        bccAdd.Trim();
                        String[] addresses = System.Text.RegularExpressions.Regex.Split(bccAdd, @";");

                        foreach (String address in addresses)
                        {
                            if (address != "")
                            {
                                String[] words = System.Text.RegularExpressions.Regex.Split(address, @" ");

                                int wordCount = words.Length;

                                if (wordCount == 1)
                                {
                                    entity.Bcc.Add(new MailboxAddress(address));
                                }
                                else
                                {
                                    string displayName = "", emailAddress = "";
                                    if (wordCount > 1)
                                    {
                                        displayName = string.Join(" ", words, 0, wordCount - 1);
                                        emailAddress = words[wordCount - 1];

                                        emailAddress = emailAddress.Replace(@">", "");
                                    }
                                    if (displayName == emailAddress)
                                    {
                                        entity.Bcc.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        entity.Bcc.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // The date is parsed with the current culture's rules, matching the
                // DeliveryTime.ToString() text the caller passes; text that does not parse leaves
                // the Date header unset rather than failing the file.
                if (sentDate != null && sentDate != "")
                {
                    try
                    {
                        entity.Date = DateTime.Parse(sentDate);
                    }
                    catch
                    {
                    }
                }
                // A null subject leaves the header unset; an empty one is still written.
                if (subject != null)
                {
                    entity.Subject = subject;
                }



                try
                {
                    // The top entity is multipart/mixed, so attachments and the body are added as
                    // child parts, attachments first.
                    entity.ContentType = MediaType_enum.Multipart_mixed;

                    if (attachmentPaths != "")
                    {
                        String[] attachmentFiles = System.Text.RegularExpressions.Regex.Split(attachmentPaths, @";");

                        foreach (string attachmentFile in attachmentFiles)
                        {
                            if (attachmentFile != "")
                            {
                                // Each part is named by the file name alone, so a path ending in
                                // "report.pdf" is attached as "report.pdf", and the file's bytes
                                // are read from disk as Base64.
                                attachmentName = System.IO.Path.GetFileName(attachmentFile);
                                MimeEntity attachmentEntity = entity.ChildEntities.Add();
                                attachmentEntity.ContentType = MediaType_enum.Application_octet_stream;
                                attachmentEntity.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachmentEntity.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachmentEntity.ContentDisposition_FileName = attachmentName;
                                // A file that cannot be read throws here, and the catch below then
                                // skips it and every attachment after it.
                                attachmentEntity.DataFromFile(attachmentFile);
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // The body part is added for any body type, but only "text/plain" and
                    // "text/html" get a content type and text; for "text/RTF", which
                    // ExportWorker_DoWork can pass, the part stays without either.
                    MimeEntity bodyEntity = entity.ChildEntities.Add();
                    if (bodyType == "text/plain")
                    {
                        bodyEntity.ContentType = MediaType_enum.Text_plain;
                        bodyEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyEntity.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyEntity.DataText = body;
                    }
                    else if (bodyType == "text/html")
                    {
                        bodyEntity.ContentType = MediaType_enum.Text_html;
                        bodyEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyEntity.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyEntity.DataText = body;
                    }
                }
                catch { }

                // Write errors reach the outer catch, which rethrows them to the caller.
                mime.ToFile(outputPath);
            }
            catch
            {
                throw;
            }
            return outputPath;
        }
    }
}
