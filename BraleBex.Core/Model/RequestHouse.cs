/*
 * Holds one housing request as get/set properties: location, class, address, rent and sale
 * amounts, dates, contact details, the owning uid and a request type. Only viewurl is computed. It
 * builds the request's page path from requesttype and hid, so both must be set before the URL is
 * read.
 */
using System;


namespace BraleBex.Core.Model
{
	public class RequestHouse
	{
		private int _hid;
		private string _title;
		private int _areaid;
		private string _areaname;
		private int _classid;
		private string _houseclass;
		private string _address;
		/// <summary>
		/// Both amounts start at 0, so a request that never sets one reports zero rather than an
		/// unset value.
		/// </summary>
		private int _rentmoney = 0;
		private int _sellmoney = 0;
		private DateTime _datecreated;
		private DateTime _dateend;
		private string _detail;
		private string _linkman;
		private string _linktel;
		private int _uid;
		private int _requesttype;

		public int hid
		{
			get { return _hid; }
			set { _hid = value; }
		}

		public string title
		{
			get { return _title; }
			set { _title = value; }
		}

		public int areaid
		{
			get { return _areaid; }
			set { _areaid = value; }
		}

		public string areaname
		{
			get { return _areaname; }
			set { _areaname = value; }
		}

		public int classid
		{
			get { return _classid; }
			set { _classid = value; }
		}

		public string houseclass
		{
			get { return _houseclass; }
			set { _houseclass = value; }
		}

		public string address
		{
			get { return _address; }
			set { _address = value; }
		}

		public int rentmoney
		{
			get { return _rentmoney; }
			set { _rentmoney = value; }
		}

		public int sellmoney
		{
			get { return _sellmoney; }
			set { _sellmoney = value; }
		}

		public DateTime datecreated
		{
			get { return _datecreated; }
			set { _datecreated = value; }
		}

		public DateTime dateend
		{
			get { return _dateend; }
			set { _dateend = value; }
		}

		public string detail
		{
			get { return _detail; }
			set { _detail = value; }
		}

		public string linkman
		{
			get { return _linkman; }
			set { _linkman = value; }
		}

		public string linktel
		{
			get { return _linktel; }
			set { _linktel = value; }
		}

		public int uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

		public int requesttype
		{
			get { return _requesttype; }
			set { _requesttype = value; }
		}

		/// <summary>
		/// The path is rebuilt on each read. For example, hid 42 with requesttype 1 gives
		/// "/request/hiring/42.aspx".
		/// </summary>
		public string viewurl
		{
			get
			{
				if (requesttype == 1)
				{
					return "/request/hiring/" + hid + ".aspx";
				}
				else
				{
					return "/request/buy/" + hid + ".aspx";
				}
			}
		}
	}
}
