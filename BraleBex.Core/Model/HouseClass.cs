using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// houseClass对象
/// </summary>
namespace BraleBex.Core.Model
{
	/// <summary>
	/// houseClass对象
	/// </summary>
	public class HouseClass
	{
		public HouseClass()
		{
		}

		/// <summary>
		/// These fields have no initializers, so name starts null and cid and orderno start at 0.
		/// </summary>
		private int _cid;

		/// <summary>
		/// 标识
		/// </summary>
		public int cid
		{
			set { _cid = value; }
			get { return _cid; }
		}

		private string _name;
		/// <summary>
		/// 名称
		/// </summary>
		public string name
		{
			set { _name = value; }
			get { return _name; }
		}

		private int _orderno;
		/// <summary>
		/// 排序号
		/// </summary>
		public int orderno
		{
			set { _orderno = value; }
			get { return _orderno; }
		}

	}
}
