/*
 * Turns HTML body text into rough plain text through a fixed chain of regex replacements. Selected
 * closing tags become line breaks or tabs, every remaining tag is removed, stray punctuation at
 * the very start is trimmed and common character entities are decoded. Each step works on the
 * output of the one before it, so the order is part of the behaviour: tags are turned into breaks
 * before the generic tag strip, and entities are decoded only after it.
 */
using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using Microsoft.Win32;
using Aspose.Email.Outlook.Pst;
using MarkupConverter;
using Aspose.Email;
using Aspose.Email.Mail;
using Redemption;
using System.Text.RegularExpressions;


namespace OutlookRecovery
{
    public partial class ExportOutlookRecovery : Form
    {
        private static string CleanHtmlText(string text)
        {
            // The verbatim strings match the literal two-character escapes backslash-r and
            // backslash-n, not real line breaks; real CR and LF characters pass through.
            string o = text.Replace(@"\r\n", "");
            o = o.Replace(@"\n", "");
            o = o.Replace(@"\r", string.Empty);
            // Collapses any run of two or more spaces to one, so "a    b" becomes "a b".
            o = System.Text.RegularExpressions.Regex.Replace(o, "[ ]{2,}", " ");
            o = System.Text.RegularExpressions.Regex.Replace(o, @"^( 0-9)*$[A-Za-z0-9^\s*(),." + @"""\[\]\-_]+(^( 0-9)*$)*", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Block-ending tags become CRLF here, before the generic tag strip further down would
            // remove them with no break; with IgnoreCase this also catches "</P>".
            o = System.Text.RegularExpressions.Regex.Replace(o, @"</p>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"</P>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"</P>", @"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            o = System.Text.RegularExpressions.Regex.Replace(o, @"</table>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"</div>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Table row ends become a tab rather than a line break.
            o = System.Text.RegularExpressions.Regex.Replace(o, @"</tr>", "\t", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            o = System.Text.RegularExpressions.Regex.Replace(o, @"</li>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"<li type=choose-one'>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            o = System.Text.RegularExpressions.Regex.Replace(o, @"</td>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"</tr>", "\t", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"</th>", @"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            o = System.Text.RegularExpressions.Regex.Replace(o, @"</td>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, "<p />", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, "</p>", @"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            o = System.Text.RegularExpressions.Regex.Replace(o, "<br>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"</small>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, "<small>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            o = System.Text.RegularExpressions.Regex.Replace(o, "</body>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, "&#39;", "'", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, "</a>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Removes every remaining tag, shortest match first; the (.|\n) group lets a tag span
            // a line feed. Example: "<b>Hi</b>" becomes "Hi".
            o = System.Text.RegularExpressions.Regex.Replace(o, @"<(.|\n)*?>", @"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"<(.|\n)*?>", @"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"<(.|\n)*?>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"<(.|\n)*?>", @"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Without RegexOptions.Multiline the ^ anchors to the start of the whole text, so only
            // characters at the very beginning are trimmed; for example, CR, LF, a quote, ">" and
            // a space before "Hello" all go, leaving "Hello".
            o = System.Text.RegularExpressions.Regex.Replace(o, @"^[\(" + @"""<> &\n\r]*", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, @"^[\n\r.\)\,\""><\s*%&:]*", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Entities are decoded only after tags are stripped, so escaped markup such as
            // "&lt;b&gt;" survives as the visible text "<b>".
            o = System.Text.RegularExpressions.Regex.Replace(o, "&lt;", @"<", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, "&#39;", "'", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, "&nbsp;", " ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            o = System.Text.RegularExpressions.Regex.Replace(o, "&quot;", @"""", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, "&lt;", @"<", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            o = System.Text.RegularExpressions.Regex.Replace(o, "&gt;", @">", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            string pstring = "&amp;";
            string cstring = "&lt;";
            // String.Replace is literal: the first pass turns "&amp;" into "&", and each later
            // pass searches for the longer literal text built on the two lines at the end of the
            // loop; the bound re-reads o.Length, which can shrink as replacements happen.
            for (int index = 0; index < o.Length; index++)
            {
                o = o.Replace(pstring, "&");
                o = o.Replace(cstring, "\t");

                pstring = pstring + @"<(.|\n)*?>";
                cstring = cstring + @"<(.|\n)*?"" >";
            }
            return o;
        }
    }
}
