/*
 * Plain data holder for one board entry: the visitor's content, nickname, ip, tel and email, a
 * creation time, a reply, an ischecked flag and an hid number. It has no behaviour beyond get and
 * set.
 */
using System;
namespace BraleBex.Core.Model
{
	/// <summary>
	/// NewHouseBoard:实体类
	/// </summary>
	public class NewHouseBoard
	{
       
		private int _bid;
		private string _content;
		private string _nickname;
		private string _ip;
		/// <summary>
		/// Holds DateTime.MinValue until assigned, and every string field here starts null.
		/// </summary>
		private DateTime _datecreated;
		private string _reply;
		private bool _ischecked;
        private string _tel;
        private string _email;
        private int _hid;

		public int bid
		{
			set{ _bid=value;}
			get{return _bid;}
		}
		public string content
		{
			set{ _content=value;}
			get{return _content;}
		}
		public string nickname
		{
			set{ _nickname=value;}
			get{return _nickname;}
		}
		public string ip
		{
			set{ _ip=value;}
			get{return _ip;}
		}
		public DateTime datecreated
		{
			set{ _datecreated=value;}
			get{return _datecreated;}
		}
		public string reply
		{
			set{ _reply=value;}
			get{return _reply;}
		}
		public bool ischecked
		{
			set{ _ischecked=value;}
			get{return _ischecked;}
		}
        public string tel
        {
            set { _tel = value; }
            get { return _tel; }
        }
        public string email
        {
            set { _email = value; }
            get { return _email; }
        }
        public int hid
        {
            set { _hid = value; }
            get { return _hid; }
        }
	}
}
