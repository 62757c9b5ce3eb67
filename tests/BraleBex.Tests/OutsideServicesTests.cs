/*
 * Tests the site's title-keyword page over HTTP and the EMail class's single and group sending.
 * The mail tests then read the message back from the files in the directory named by
 * BRALEBEX_MAIL_DIR. Each mail test sets a Db.Unique subject, so FindMessage can pick out this
 * run's message from older files in that directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BraleBex.Core.Common;
using BraleBex.Tests.Support;
using Xunit;

namespace BraleBex.Tests
{
    public class OutsideServicesTests
    {
        [Fact]
        public void TagPageAnswersTheKeywordsOfTheTitleOnEveryCall()
        {
            // Three calls in a row: a response left open holds one of the two connections Mono allows a host.
            WebSession web = new WebSession();
            // Each pair is a title and the space-separated keywords the answer must start with;
            // the titles mix Chinese and Latin words.
            foreach (string[] call in new[] { new[] { "三室两厅出租 loft", "三室 两厅 出租 loft" },
                new[] { "河源房屋出租", "河源 房屋 出租" }, new[] { "新房 villa 出售", "新房 villa 出售" } })
            {
                // Uri.EscapeDataString percent-encodes the UTF-8 bytes of the Chinese title so it
                // passes intact in the query string.
                string tags = web.Get("/gettags.aspx?title=" + Uri.EscapeDataString(call[0]));
                Assert.Equal(200, web.Status);
                Assert.StartsWith(call[1], tags);
            }
        }

        [Fact]
        public void MailSentThroughEMailArrivesWithItsParts()
        {
            string subject = Db.Unique("subject-");
            EMail mail = EMail.CreateInstance();
            mail.From = "site@bralebex.example";
            mail.To = "member@bralebex.example";
            mail.Subject = subject;
            mail.Body = "<b>hello</b>";
            mail.Send();
            string message = FindMessage(subject);
            Assert.Contains("X-Envelope-To: member@bralebex.example", message);
            Assert.Contains("From: site@bralebex.example", message);
            Assert.Contains("Content-Type: text/html", message);
            // The headers end at the first blank line (CRLF CRLF); adding 4 skips that separator,
            // so the rest is the body, which is base64 of the UTF-8 HTML.
            string body = message.Substring(message.IndexOf("\r\n\r\n") + 4);
            Assert.Equal("<b>hello</b>", Encoding.UTF8.GetString(Convert.FromBase64String(body)));
        }

        [Fact]
        public void GroupSendReachesEveryAddress()
        {
            string subject = Db.Unique("group-");
            EMail mail = EMail.CreateInstance();
            mail.From = "site@bralebex.example";
            mail.Subject = subject;
            mail.Body = "notice";
            // FindMessage takes a single file, so this passes only if the three addresses arrive
            // as one message whose envelope lists all of them.
            mail.GroupSend(new[] { "a@bralebex.example", "b@bralebex.example", "c@bralebex.example" });
            string message = FindMessage(subject);
            foreach (string to in new[] { "a", "b", "c" })
                Assert.Contains("X-Envelope-To: " + to + "@bralebex.example", message);
        }

        private static string FindMessage(string subject)
        {
            string dir = Environment.GetEnvironmentVariable("BRALEBEX_MAIL_DIR");
            // Single throws when no file or more than one file holds the subject.
            return Directory.GetFiles(dir).Select(File.ReadAllText).Single(m => m.Contains("Subject: " + subject));
        }
    }
}
