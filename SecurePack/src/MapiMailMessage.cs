/*
 * Builds a MIME message from the subject, the body and the attached files, writes it to a new .eml
 * file in the temp folder, tells the user where it is and opens it with the program the shell
 * links to .eml. If that start throws, a mailto: link opens instead, carrying the recipients,
 * subject and body but no attachments. The caller fills Recipients and Files after construction,
 * and BuildEml reads them when ShowDialog runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SecurePack
{
    /// <summary>
    /// E-mailová zpráva předaná poštovnímu programu uživatele (bez MAPI). Zpráva s přílohami se
    /// uloží jako soubor .eml (MIME), uživatel se dozví kam, a soubor se otevře v programu
    /// přiřazeném k .eml; bez něj se otevře odkaz mailto: (bez příloh).
    /// </summary>
    public class MapiMailMessage
    {
        private readonly string m_Subject;
        private readonly string m_Body;

        public MapiMailMessage(string subject, string body)
        {
            m_Subject = subject;
            m_Body = body;
            Recipients = new List<string>();
            Files = new List<string>();
        }

        public List<string> Recipients { get; private set; }

        public List<string> Files { get; private set; }

        /// <summary>
        /// Uloží zprávu a předá ji poštovnímu programu.
        /// </summary>
        public void ShowDialog()
        {
            // The name carries the time to the second, so two messages saved within the same
            // second get one path, and the later write replaces the earlier file.
            string emlPath = Path.Combine(Path.GetTempPath(), "Zprava_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".eml");
            // BuildEml writes the subject, body and attachments as base64, so ASCII is enough for
            // them.
            File.WriteAllText(emlPath, BuildEml(), Encoding.ASCII);

            // The box is modal, so the mail program opens only after the user clicks OK.
            MessageBox.Show("Zpráva s přílohou byla uložena do souboru:\n" + emlPath +
                            "\nPokud se neotevře v poštovním programu, otevřete ji v něm a odešlete.", m_Subject,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            try
            {
                // A file path here is opened through its shell association, and a missing
                // association throws into the fallback below.
                Process.Start(emlPath);
            }
            catch (Exception)
            {
                // Žádný program pro .eml: otevře se mailto: (bez přílohy, ta zůstává v souboru .eml).
                try
                {
                    // Subject and body are percent-escaped; the recipients go in joined by commas
                    // without escaping. A failure here is ignored, and the .eml file stays in the
                    // temp folder.
                    Process.Start("mailto:" + string.Join(",", Recipients) + "?subject=" + Uri.EscapeDataString(m_Subject)
                                  + "&body=" + Uri.EscapeDataString(m_Body));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The fixed boundary cannot occur inside the parts: base64 text never holds '-' or '_'.
        /// X-Unsent: 1 asks the mail program to open the message as a draft ready to send.
        /// </summary>
        private string BuildEml()
        {
            const string boundary = "----=_Part_0";
            var sb = new StringBuilder();
            sb.Append("To: ").Append(string.Join(", ", Recipients)).Append("\r\n");
            // An RFC 2047 encoded word, so a subject with non-ASCII characters survives the ASCII
            // file.
            sb.Append("Subject: =?utf-8?B?").Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(m_Subject))).Append("?=\r\n");
            sb.Append("X-Unsent: 1\r\nMIME-Version: 1.0\r\n");
            sb.Append("Content-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
            sb.Append("--").Append(boundary).Append("\r\n");
            sb.Append("Content-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n");
            // InsertLineBreaks wraps the base64 text at 76 characters, within MIME line limits.
            sb.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(m_Body), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
            foreach (string file in Files)
            {
                // A path that does not exist is skipped without notice, so it adds no part.
                if (!File.Exists(file))
                    continue;
                byte[] content;
                // Soubor může mít otevřený log4net, proto sdílené čtení.
                using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var ms = new MemoryStream())
                {
                    fs.CopyTo(ms);
                    content = ms.ToArray();
                }
                // Only the file name goes into the headers, never its folder.
                string name = Path.GetFileName(file);
                sb.Append("--").Append(boundary).Append("\r\n");
                sb.Append("Content-Type: application/octet-stream; name=\"").Append(name).Append("\"\r\n");
                sb.Append("Content-Transfer-Encoding: base64\r\n");
                sb.Append("Content-Disposition: attachment; filename=\"").Append(name).Append("\"\r\n\r\n");
                sb.Append(Convert.ToBase64String(content, Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
            }
            // The closing delimiter ends the multipart body; with no files the message holds only
            // the text part.
            sb.Append("--").Append(boundary).Append("--\r\n");
            return sb.ToString();
        }
    }
}
