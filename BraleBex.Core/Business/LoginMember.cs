/*
 * Holds the uid, name and numeric type code of a logged-in user, and derives role flags by
 * comparing that code with fixed values. The constructor sets all three fields, so the field
 * defaults apply only before it runs.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
/// <summary>
/// <<登录者>>对象
/// </summary>
namespace BraleBex.Core.Business
{
	/// <summary>
	/// 登录者实体类
	/// </summary>
	public class LoginMember
	{
		private int _uid = 0;
		private string _username = string.Empty;
		/// <summary>
		/// The default of 1 would make IsPerson true, but the constructor always overwrites it with
		/// its argument.
		/// </summary>
		private int _usertype = 1;
		public LoginMember(int uid, string username, int usertype)
		{
			this.uid = uid;
			this.username = username;
			this.usertype = usertype;
		}

		public int uid
		{
			get
			{
				return _uid;
			}

			set
			{
				_uid = value;
			}
		}

		public string username
		{
			get
			{
				return _username;
			}
			set
			{
				_username = value;
			}
		}

		public int usertype
		{
			get
			{
				return _usertype;
			}
			set
			{
				_usertype = value;
			}
		}

		/// <summary>
		/// is administrator/admin/yanzhang
		/// </summary>
		public bool IsAdministrator
		{
			get
			{
				// Each flag checks exactly one code (9, 1, 2 or 3), so at most one is true, and
				// any other code leaves all four false.
				return (this.usertype == 9);
			}
		}
		/// <summary>
		/// is person/member/chengyuan
		/// </summary>
		public bool IsPerson
		{
			get
			{
				return (this.usertype == 1);
			}
		}
		/// <summary>
		/// is agent/lawyer/lushi
		/// </summary>
		public bool IsAgent
		{
			get
			{
				return (this.usertype == 2);
			}
		}
		/// <summary>
		/// is broker/paidan/transaction
		/// </summary>
		public bool IsBroker
		{
			get
			{
				return (this.usertype == 3);
			}
		}
	}
}
