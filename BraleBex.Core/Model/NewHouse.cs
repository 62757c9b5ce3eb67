/*
 * Plain data holder for one new-housing listing. Each private field backs one public property,
 * whose get returns it and whose set stores it, with no checks, conversions or derived values.
 * Text fields start as null, numbers at 0, iscommended at false, and the two DateTime fields at
 * DateTime.MinValue until a caller sets them.
 */
using System;

namespace BraleBex.Core.Model
{
	/// <summary>
	/// NewHouse。
	/// </summary>
	public class NewHouse
	{
		/// <summary>
		/// Field order matches the property order below, and each field is touched only by its own
		/// property.
		/// </summary>
		private int _hid;
		private String _housename;
		private String _logo;
		private String _topad;
		private String _address;
		private String _tel;
		private String _qq;
		private String _email;
		private int _minprice;
		private int _averageprice;
		private String _resume;
		private String _model;
		private String _housevideo;
		private String _maplnglat;
		private DateTime _datecreated;
		private DateTime _dateupdated;
		private int _views;
		private bool _iscommended;
		private String _opentime;
		private String _housetype;
		private String _decorate;
		private String _developer;
		private String _officehours;
		private int _areaid;
		private String _areaname;
		private int _sellstatus;
		private String _includepic;
		/// <summary>
		/// The empty constructor assigns nothing, so every meaningful value has to be set by the
		/// caller.
		/// </summary>
		public NewHouse()
		{

		}
		/// <summary>
		/// 住宅ID
		/// </summary>
		public int hid
		{
			get
			{
				return _hid;
			}
			set
			{
				_hid = value;
			}
		}
		public String housename
		{
			get
			{
				return _housename;
			}
			set
			{
				_housename = value;
			}
		}
		public String logo
		{
			get
			{
				return _logo;
			}
			set
			{
				_logo = value;
			}
		}
		public String topad
		{
			get
			{
				return _topad;
			}
			set
			{
				_topad = value;
			}
		}
		public String address
		{
			get
			{
				return _address;
			}
			set
			{
				_address = value;
			}
		}
		public String tel
		{
			get
			{
				return _tel;
			}
			set
			{
				_tel = value;
			}
		}
		public String qq
		{
			get
			{
				return _qq;
			}
			set
			{
				_qq = value;
			}
		}
		public String email
		{
			get
			{
				return _email;
			}
			set
			{
				_email = value;
			}
		}
		/// <summary>
		/// minprice and averageprice are plain ints with no range check, and nothing here keeps
		/// minprice at or below averageprice.
		/// </summary>
		public int minprice
		{
			get
			{
				return _minprice;
			}
			set
			{
				_minprice = value;
			}
		}
		public int averageprice
		{
			get
			{
				return _averageprice;
			}
			set
			{
				_averageprice = value;
			}
		}
		public String resume
		{
			get
			{
				return _resume;
			}
			set
			{
				_resume = value;
			}
		}

		public String model
		{
			get
			{
				return _model;
			}
			set
			{
				_model = value;
			}
		}
		public String housevideo
		{
			get
			{
				return _housevideo;
			}
			set
			{
				_housevideo = value;
			}
		}
		/// <summary>
		/// maplnglat is a single string, and this class does not split or parse it into
		/// coordinates.
		/// </summary>
		public String maplnglat
		{
			get
			{
				return _maplnglat;
			}
			set
			{
				_maplnglat = value;
			}
		}
		/// <summary>
		/// datecreated and dateupdated are independent: setting one does not touch the other, and
		/// neither is stamped automatically.
		/// </summary>
		public DateTime datecreated
		{
			get
			{
				return _datecreated;
			}
			set
			{
				_datecreated = value;
			}
		}
		public DateTime dateupdated
		{
			get
			{
				return _dateupdated;
			}
			set
			{
				_dateupdated = value;
			}
		}
		public int views
		{
			get
			{
				return _views;
			}
			set
			{
				_views = value;
			}
		}
		public bool iscommended
		{
			get
			{
				return _iscommended;
			}
			set
			{
				_iscommended = value;
			}
		}
		public String opentime
		{
			get
			{
				return _opentime;
			}
			set
			{
				_opentime = value;
			}
		}
		public String housetype
		{
			get
			{
				return _housetype;
			}
			set
			{
				_housetype = value;
			}
		}
		public String decorate
		{
			get
			{
				return _decorate;
			}
			set
			{
				_decorate = value;
			}
		}
		public String developer
		{
			get
			{
				return _developer;
			}
			set
			{
				_developer = value;
			}
		}
		public String officehours
		{
			get
			{
				return _officehours;
			}
			set
			{
				_officehours = value;
			}
		}
		/// <summary>
		/// areaid and areaname are stored separately and not kept in step, so changing one leaves
		/// the other as it was.
		/// </summary>
		public int areaid
		{
			get
			{
				return _areaid;
			}
			set
			{
				_areaid = value;
			}
		}
		public String areaname
		{
			get
			{
				return _areaname;
			}
			set
			{
				_areaname = value;
			}
		}
		/// <summary>
		/// sellstatus accepts any int, and no set of allowed values is enforced here.
		/// </summary>
		public int sellstatus
		{
			get
			{
				return _sellstatus;
			}
			set
			{
				_sellstatus = value;
			}
		}
		public String includepic
		{
			get
			{
				return _includepic;
			}
			set
			{
				_includepic = value;
			}
		}
	}
}
