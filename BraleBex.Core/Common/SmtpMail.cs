/*
 * Sends HTML mail through one SmtpClient per instance. Send and GroupSend each build a message
 * from the inherited fields through PreSend, add recipients, and then pass the message to SendOut.
 */
using System;
using System.Net.Mail;
using System.Text;

namespace BraleBex.Core.Common
{
	public class SmtpMail : EMail
	{
		private SmtpClient _smtpClient;
		
				
		public SmtpMail()
		{
			
			_smtpClient = new SmtpClient();
            // Timeout is in milliseconds, so a send may block for up to 100 seconds.
            _smtpClient.Timeout = 100000;
			_smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
			// Host comes from the config file's system.net/mailSettings/smtp/network setting.
			_smtpClient.Port = 25;
            if (_smtpClient.Port != 25) 
            { 
                _smtpClient.EnableSsl = true; 
            }
    }
    
    public override void Send()
    {
      MailMessage mailMessage = PreSend();
      mailMessage.To.Add(new MailAddress(_To));
      SendOut(mailMessage);
    }
    
    /// <summary>
    /// All addresses go on one message's To list, so each recipient sees the others. _To is ignored
    /// here. An empty array leaves the message with no recipients, which SmtpClient.Send rejects
    /// with InvalidOperationException.
    /// </summary>
    public override void GroupSend(string[] groupTo)
    {
      MailMessage mailMessage = PreSend();
      
      foreach(string groupMemberEmail in groupTo)
      {
        mailMessage.To.Add (new MailAddress(groupMemberEmail));
      }
            
      SendOut(mailMessage);
    }
    
    private MailMessage PreSend()
    {
        MailMessage mailMessage = new MailMessage();
        // From must hold a valid address before either send call, because MailAddress throws on
        // empty or malformed text.
        mailMessage.From = new MailAddress(_From);
        mailMessage.Subject = _Subject;
        mailMessage.Body = _Body;
        mailMessage.BodyEncoding = Encoding.Default;
        mailMessage.SubjectEncoding = Encoding.Default;
        mailMessage.IsBodyHtml = true; //设置是否支持HTML编辑
        mailMessage.Priority = MailPriority.Normal;//设置邮件的优先级
        return mailMessage;
    }
    
    private void SendOut(MailMessage mailMessage)
    {
      // Each catch rethrows the same exception, so every failure of Send reaches the caller.
      try
      {
        _smtpClient.Send(mailMessage);
      }
      catch(ArgumentNullException ex)
      {
        throw ex;
      }
      catch(ArgumentOutOfRangeException ex)
      {
        throw ex;
      }
      catch(System.ObjectDisposedException ex)
      {
        throw ex;
      }
      catch(System.InvalidOperationException ex)
      {
        throw ex;
      }
      catch(System.Net.Mail.SmtpFailedRecipientsException ex)
      {
        throw ex;
      }
      catch(System.Net.Mail.SmtpException ex)
      {
        throw ex;
      }
    }
  }
}
