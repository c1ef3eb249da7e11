/*
 * Sends mail through MailSender to a local SMTP receiver and checks both what arrived and what the
 * sender reports. Sender points the shared SF settings at the receiver's port, without SSL, before
 * making the sender. Each test waits for the receiver to finish and then polls Status until its
 * text is filled.
 */
using System.Text.RegularExpressions;
using Stubs.Devices.Sessions;
using Telbetor.SF.Properties;
using Telbetor.SF.UI.Informer;
using Xunit;

namespace Telbetor.Tests.Sessions
{
    /// <summary> The mail sender, through the SMTP receiver stand-in named by the SF settings. </summary>
    public class MailTests
    {
        private static MailSender Sender(SmtpReceiver receiver)
        {
            Settings.Default.SmtpHost = "127.0.0.1";
            Settings.Default.SmtpPort = receiver.Port;
            Settings.Default.SmtpEnableSsl = false;
            return new MailSender();
        }

        [Fact]
        public void MailSenderSendsAnHtmlMessageToEveryRecipient()
        {
            using (var receiver = new SmtpReceiver())
            {
                var sender = Sender(receiver);
                // Recipients are split at semicolons. The last address still reaches the receiver
                // but, as checked below, never appears in the headers.
                sender.SendMail("lab@meters.test", "a@meters.test;b@meters.test", "Session 12", "Result: OK\r\nSerial AB12345", "boss@meters.test", "audit@meters.test");

                Assert.True(receiver.Done.Wait(10000));
                Assert.True(SpinWait.SpinUntil(() => sender.Status.MessageText.Length > 0, 5000));
                Assert.True(sender.Status.OperationResult, sender.Status.MessageText);
                Assert.Equal("lab@meters.test", receiver.From);
                Assert.Equal(new[] { "a@meters.test", "b@meters.test", "boss@meters.test", "audit@meters.test" }, receiver.Recipients);
                // In multiline mode $ matches before the \n, so the \r requires the Subject line
                // to end with CRLF.
                Assert.Matches(@"(?m)^Subject: Session 12\r$", receiver.Message);
                Assert.Matches(@"(?m)^Content-Type: text/html", receiver.Message);
                // The text before the first blank line is the header block.
                Assert.DoesNotMatch("audit@", Regex.Split(receiver.Message, "\r\n\r\n")[0]);
                // A CRLF in the body is expected to appear as <br/> in the HTML.
                Assert.Contains("Result: OK<br/>Serial AB12345", receiver.Message);
            }
        }

        [Fact]
        public void MailSenderReportsARefusedMessageAndRejectsABadAddressAtOnce()
        {
            // The receiver refuses every recipient, so the send fails after the connection is
            // made.
            using (var receiver = new SmtpReceiver(refuseRecipients: true))
            {
                var sender = Sender(receiver);
                sender.SendMail("lab@meters.test", "nobody@meters.test", "Session 13", "Result: failed");

                Assert.True(receiver.Done.Wait(10000));
                Assert.True(SpinWait.SpinUntil(() => sender.Status.MessageText.Length > 0, 5000));
                Assert.False(sender.Status.OperationResult);
                // The status text starts with the error text, followed by the refused address.
                Assert.StartsWith(Telbetor.Properties.Resources.C_Error + "nobody@meters.test", sender.Status.MessageText);
                // A malformed sender address fails at once, before anything is sent.
                Assert.Throws<FormatException>(() => sender.SendMail("not an address", "a@meters.test", "x", "y"));
            }
        }
    }
}
