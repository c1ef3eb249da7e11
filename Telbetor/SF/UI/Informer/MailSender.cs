/*
 * Builds an HTML mail from plain text and address strings and sends it asynchronously over SMTP
 * configured from SF settings. The outcome is recorded in a SentResult when the send completes.
 * The shorter overloads pass empty strings for unused copy and attachment arguments and all route
 * into the seven-argument overload. SendMail returns before delivery, so Status reflects the
 * result only after the completion callback runs.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.ComponentModel;
using Telbetor.Security;
using Telbetor.Properties;

namespace Telbetor.SF.UI.Informer
{
    public class MailSender
    {
        /// <summary>
        /// Static, so every instance reads and writes the same SentResult, and constructing another
        /// sender replaces it for all of them.
        /// </summary>
        private static SentResult m_Status;
        /// <summary>
        /// Kept as a field so the completion callback can dispose the message after a successful
        /// send.
        /// </summary>
        private MailMessage m_MailMessage;

        public SentResult Status
        {
            get { return m_Status; }
            private set { m_Status = value; }
        }

        public MailSender()
            : base()
        {
            m_Status = new SentResult();
        }
        public void SendMail(string fromAddress, string toAddress, string subject, string message)
        {
            SendMail(fromAddress, toAddress, subject, message, string.Empty, string.Empty, string.Empty);
        }
        public void SendMail(string fromAddress, string toAddress, string subject, string message, string attachments)
        {
            SendMail(fromAddress, toAddress, subject, message, string.Empty, string.Empty, attachments);
        }
        public void SendMail(string fromAddress, string toAddress, string subject, string message, string carbonCopy, string blindCarbonCopy)
        {
            SendMail(fromAddress, toAddress, subject, message, carbonCopy, blindCarbonCopy, string.Empty);
        }
        public void SendMail(string fromAddress, string toAddress, string subject, string message, string carbonCopy,
            string blindCarbonCopy, string attachments)
        {
            try
            {
                // Each line break style becomes an HTML break because the body is sent as HTML;
                // "a\r\nb\nc" becomes "a<br/>b<br/>c". CRLF is replaced first so that it yields
                // one break, not two.
                string messageBody = message.Replace("\r\n", "<br/>").Replace("\r", "<br/>").Replace("\n", "<br/>");
                m_MailMessage = new MailMessage();
                m_MailMessage.From = new MailAddress(fromAddress);
                if (!string.IsNullOrEmpty(toAddress))
                {
                    // Recipients are split on semicolons without trimming, so two entries joined
                    // by one semicolon add two recipients. An empty segment, such as one left by a
                    // trailing semicolon, makes MailAddressCollection.Add throw ArgumentException.
                    foreach (string mailAddress in toAddress.Split(';'))
                    {
                        m_MailMessage.To.Add(mailAddress);
                    }
                }
                m_MailMessage.Subject = subject;
                m_MailMessage.Body = messageBody;
                m_MailMessage.IsBodyHtml = true;
                // Unlike To, copy and blind copy take one address each, and whitespace-only values
                // are skipped.
                if (!string.IsNullOrEmpty(carbonCopy) && carbonCopy.Trim().Length > 0)
                {
                    m_MailMessage.CC.Add(new MailAddress(carbonCopy));
                }
                if (!string.IsNullOrEmpty(blindCarbonCopy) && blindCarbonCopy.Trim().Length > 0)
                {
                    m_MailMessage.Bcc.Add(new MailAddress(blindCarbonCopy));
                }
                if (!string.IsNullOrEmpty(attachments))
                {
                    // Only the whole string is trimmed, so spaces next to inner semicolons stay
                    // part of the file paths. Each path is opened when its Attachment is created.
                    attachments = attachments.Trim();
                    if (attachments.Length > 0)
                    {
                        foreach (string attachmentFile in attachments.Split(';'))
                        {
                            m_MailMessage.Attachments.Add(new Attachment(attachmentFile));
                        }
                    }
                }
                // Host, port and TLS come from the SF settings, so runs point them at this machine;
                // the mail account's password is an SF setting too.
                SmtpClient MailClient = new SmtpClient(Telbetor.SF.Properties.Settings.Default.SmtpHost, Telbetor.SF.Properties.Settings.Default.SmtpPort);
                MailClient.EnableSsl = Telbetor.SF.Properties.Settings.Default.SmtpEnableSsl;
                MailClient.Credentials = new NetworkCredential("service@mailer.example", Telbetor.SF.Properties.Settings.Default.SmtpPassword);
                // The value is in milliseconds and governs the synchronous Send, not SendAsync.
                MailClient.Timeout = 5000;
                MailClient.SendCompleted += new SendCompletedEventHandler(SendCompletedCallback);
                // The To list's string form travels as user state and comes back as the token that
                // prefixes the status text.
                MailClient.SendAsync(m_MailMessage, m_MailMessage.To.ToString());
            }
            catch (ObjectDisposedException)
            {
                // These clauses rethrow unchanged. Only SmtpException is translated, into an
                // ApplicationException whose message is the resource prefix followed by the SMTP
                // error text.
                throw;
            }
            catch (ArgumentNullException)
            {
                throw;
            }
            catch (ArgumentOutOfRangeException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (FormatException)
            {
                throw;
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (SmtpException e)
            {
                throw new ApplicationException(Resources.M_SMTPClientException + e.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs when SendAsync finishes. An error writes an error text and leaves OperationResult
        /// as it was. Success writes a sent text, sets OperationResult to true and disposes the
        /// message, which also releases attachment file handles.
        /// </summary>
        private void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
        {
            string token = (string)e.UserState;

            if (e.Cancelled)
            {
                m_Status.MessageText = token + Resources.C_SendingCanceled;
            }
            if (e.Error != null)
            {
                m_Status.MessageText = Resources.C_Error + token + ": " + e.Error.ToString();
            }
            else
            {
                m_Status.MessageText = token + Resources.C_Sent;
                m_Status.OperationResult = true;
                m_MailMessage.Dispose();
            }
        }
    }
}
