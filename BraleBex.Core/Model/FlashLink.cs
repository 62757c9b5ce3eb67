/*
 * Holds one link record as plain get/set properties over private fields: an id, a title, a target
 * URL, a picture value and an order number. It has no validation or computed members.
 */
namespace BraleBex.Core.Model
{
	public class FlashLink
	{
		private int _linkid;
		private string _title;
		private string _linkurl;
		private string _includepic;
		private int _orderno;

		public int linkid
		{
			get { return _linkid; }
			set { _linkid = value; }
		}

		public string title
		{
			get { return _title; }
			set { _title = value; }
		}

		public string linkurl
		{
			get { return _linkurl; }
			set { _linkurl = value; }
		}

		public string includepic
		{
			get { return _includepic; }
			set { _includepic = value; }
		}

		public int orderno
		{
			get { return _orderno; }
			set { _orderno = value; }
		}
	}
}
