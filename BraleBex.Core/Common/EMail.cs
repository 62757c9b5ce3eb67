/*
 * Defines the mail contract: a caller sets From, To, Subject and Body, then calls Send for the
 * single To address or GroupSend for a list. CreateInstance always returns the SMTP
 * implementation.
 */
namespace BraleBex.Core.Common
{
    public abstract class EMail
    {
        /// <summary>
        /// Subclasses read these fields directly. _From starts empty, while the others start null.
        /// </summary>
        protected string _From = "";
        protected string _Subject;
        protected string _Body;
        protected string _To;

        public abstract void Send();
        public abstract void GroupSend(string[] groupTo);

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }
        public string Body
        {
            get { return _Body; }
            set { _Body = value; }
        }
        public string To
        {
            get { return _To; }
            set { _To = value; }
        }
        public string From
        {
            get { return _From; }
            set { _From = value; }
        }

        public static EMail CreateInstance()
        {
            return new SmtpMail();
            
        }

    }
}
