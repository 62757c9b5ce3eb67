/*
 * Carries one photo record: a full image path, a thumbnail path, a description, a cover flag and
 * an hid value. The parameterless constructor leaves every field at its default, with empty
 * strings rather than null for the text fields.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
/// <summary>
/// <<图片>>对象
/// </summary>
namespace BraleBex.Core.Model
{
	/// <summary>
	/// 图片数据实体类
	/// </summary>
	public class HousePhoto
	{
		private int _pid = 0;
		private string _fullpath = string.Empty;
		private string _thumbfullpath = string.Empty;
		private string _photodesc = string.Empty;
		/// <summary>
		/// False unless set, so a photo built with the empty constructor is not marked as the
		/// cover.
		/// </summary>
		private bool _iscover = false;
		private int _hid = 0;

		public HousePhoto()
		{
		}

		/// <summary>
		/// pid is not a parameter, so an object built here keeps pid 0 until it is assigned
		/// separately.
		/// </summary>
		public HousePhoto(
			string fullpath,
			string thumbfullpath,
			string photodesc,
			bool iscover,
			int hid
			)
		{
			this.fullpath = fullpath;
			this.thumbfullpath = thumbfullpath;
			this.photodesc = photodesc;
			this.iscover = iscover;
			this.hid = hid;
		}

		public int pid
		{
			get
			{
				return _pid;
			}

			set
			{
				_pid = value;
			}
		}

		public string fullpath
		{
			get
			{
				return _fullpath;
			}

			set
			{
				_fullpath = value;
			}
		}

		public string thumbfullpath
		{
			get
			{
				return _thumbfullpath;
			}

			set
			{
				_thumbfullpath = value;
			}
		}

		public string photodesc
		{
			get
			{
				return _photodesc;
			}

			set
			{
				_photodesc = value;
			}
		}

		public bool iscover
		{
			get
			{
				return _iscover;
			}
			set
			{
				_iscover = value;
			}
		}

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
	}
}
