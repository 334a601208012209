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
        string CreateEMLFile(string outputPath, string header, string body, string bodyform, string attaPath, string fromAdd, string toAdd, string ccAdd, string bccAdd, string sentDate, string subject)
        {
            string attachmentName = "";
            try
            {
                Mime mime = new Mime();
                MimeEntity entity = mime.MainEntity;
                entity.To = new AddressList();

                toAdd.Trim();
                if (toAdd != "")
                {
                    try
                    {
                        string[] Recipient = System.Text.RegularExpressions.Regex.Split(toAdd, @";");

                        foreach (string Reci in Recipient)
                        {
                            if (Reci != "")
                            {
                                string[] ipaddress = System.Text.RegularExpressions.Regex.Split(Reci, @" ");

                                int addNumber = 0;
                                string NameAddress = "", EmailAddress = "";

                                addNumber = ipaddress.Length;

                                if (addNumber == 1)
                                {
                                    entity.To.Add(new MailboxAddress(Reci));
                                }
                                else
                                {
                                    if (addNumber > 1)
                                    {
                                        NameAddress = string.Join(" ", ipaddress, 0, addNumber - 1);
                                        EmailAddress = ipaddress[addNumber - 1];

                                        string NewEmailAddress = EmailAddress.Replace(@">", "");
                                        EmailAddress = NewEmailAddress;
                                    }
                                    if (NameAddress == EmailAddress)
                                    {
                                        entity.To.Add(new MailboxAddress(NameAddress));
                                    }
                                    else
                                    {
                                        entity.To.Add(new MailboxAddress(NameAddress, EmailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }





                if (fromAdd != "")
                {
                    try
                    {
                        entity.From = new AddressList();

                        fromAdd.Trim();
                        String[] Recipient = System.Text.RegularExpressions.Regex.Split(fromAdd, @";");

                        foreach (String Reci in Recipient)
                        {
                            if (Reci != "")
                            {
                                String[] ipaddress = System.Text.RegularExpressions.Regex.Split(Reci, @" ");

                                int addNumber = 0;

                                addNumber = ipaddress.Length;

                                if (addNumber == 1)
                                {
                                    entity.From.Add(new MailboxAddress(Reci));
                                }
                                else
                                {
                                    string NameAddress = "", EmailAddress = "";
                                    if (addNumber > 1)
                                    {
                                        NameAddress = string.Join(" ", ipaddress, 0, addNumber - 1);
                                        EmailAddress = ipaddress[addNumber - 1];

                                        string NewEmailAddress = EmailAddress.Replace(@">", "");
                                        EmailAddress = NewEmailAddress;
                                    }
                                    if (NameAddress == EmailAddress)
                                    {
                                        entity.From.Add(new MailboxAddress(NameAddress));
                                    }
                                    else
                                    {
                                        entity.From.Add(new MailboxAddress(NameAddress, EmailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }


                if (ccAdd != "")
                {
                    try
                    {
                        entity.Cc = new AddressList();

                        ccAdd.Trim();
                        String[] Recipient = System.Text.RegularExpressions.Regex.Split(ccAdd, @";");

                        foreach (String Reci in Recipient)
                        {
                            if (Reci != "")
                            {
                                String[] ipaddress = System.Text.RegularExpressions.Regex.Split(Reci, @" ");

                                int addNumber = 0;

                                addNumber = ipaddress.Length;

                                if (addNumber == 1)
                                {
                                    entity.Cc.Add(new MailboxAddress(Reci));
                                }
                                else
                                {
                                    string NameAddress = "", EmailAddress = "";
                                    if (addNumber > 1)
                                    {
                                        NameAddress = string.Join(" ", ipaddress, 0, addNumber - 1);
                                        EmailAddress = ipaddress[addNumber - 1];

                                        string NewEmailAddress = EmailAddress.Replace(@">", "");
                                        EmailAddress = NewEmailAddress;
                                    }
                                    if (NameAddress == EmailAddress)
                                    {
                                        entity.Cc.Add(new MailboxAddress(NameAddress));
                                    }
                                    else
                                    {
                                        entity.Cc.Add(new MailboxAddress(NameAddress, EmailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                if (bccAdd != "")
                {
                    try
                    {
                        entity.Bcc = new AddressList();

                        bccAdd.Trim();
                        String[] Recipient = System.Text.RegularExpressions.Regex.Split(bccAdd, @";");

                        foreach (String Reci in Recipient)
                        {
                            if (Reci != "")
                            {
                                String[] ipaddress = System.Text.RegularExpressions.Regex.Split(Reci, @" ");

                                int addNumber = 0;

                                addNumber = ipaddress.Length;

                                if (addNumber == 1)
                                {
                                    entity.Bcc.Add(new MailboxAddress(Reci));
                                }
                                else
                                {
                                    string NameAddress = "", EmailAddress = "";
                                    if (addNumber > 1)
                                    {
                                        NameAddress = string.Join(" ", ipaddress, 0, addNumber - 1);
                                        EmailAddress = ipaddress[addNumber - 1];

                                        string NewEmailAddress = EmailAddress.Replace(@">", "");
                                        EmailAddress = NewEmailAddress;
                                    }
                                    if (NameAddress == EmailAddress)
                                    {
                                        entity.Bcc.Add(new MailboxAddress(NameAddress));
                                    }
                                    else
                                    {
                                        entity.Bcc.Add(new MailboxAddress(NameAddress, EmailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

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
                if (subject != null)
                {
                    entity.Subject = subject;
                }



                try
                {
                    entity.ContentType = MediaType_enum.Multipart_mixed;

                    if (attaPath != "")
                    {
                        String[] sttach = System.Text.RegularExpressions.Regex.Split(attaPath, @";");

                        foreach (string att in sttach)
                        {
                            if (att != "")
                            {
                                attachmentName = System.IO.Path.GetFileName(att);
                                MimeEntity att_ent = entity.ChildEntities.Add();
                                att_ent.ContentType = MediaType_enum.Application_octet_stream;
                                att_ent.ContentDisposition = ContentDisposition_enum.Attachment;
                                att_ent.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                att_ent.ContentDisposition_FileName = attachmentName;
                                att_ent.DataFromFile(att);
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    MimeEntity body_ent = entity.ChildEntities.Add();
                    if (bodyform == "text/plain")
                    {
                        body_ent.ContentType = MediaType_enum.Text_plain;
                        body_ent.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        body_ent.ContentDisposition = ContentDisposition_enum.Inline;
                        body_ent.DataText = body;
                    }
                    else if (bodyform == "text/html")
                    {
                        body_ent.ContentType = MediaType_enum.Text_html;
                        body_ent.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        body_ent.ContentDisposition = ContentDisposition_enum.Inline;
                        body_ent.DataText = body;
                    }
                }
                catch { }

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
