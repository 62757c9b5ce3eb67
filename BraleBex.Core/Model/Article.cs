/*
 * Holds one article as plain get/set properties over private fields; nothing here checks a value
 * or keeps related fields consistent.
 */
namespace BraleBex.Core.Model
{
	/// <summary>
	/// A news article in one category (cid); a link article (islink) points at linkurl instead of
	/// carrying its own content.
	/// </summary>
	public class Article
	{
		private int _aid;
		private int _cid;
		/// <summary>
		/// String fields start as null, not empty, until assigned.
		/// </summary>
		private string _title;
		/// <summary>
		/// Stored independently of title; nothing derives one from the other.
		/// </summary>
		private string _fulltitle;
		private string _titlecolor;
		private string _titlestyle;
		private string _includepicpath;
		/// <summary>
		/// The flag and includepicpath are set separately, so either can be true or filled without
		/// the other.
		/// </summary>
		private bool _isincludepic;
		private bool _iscommend;
		private bool _istop;
		private bool _islink;
		private string _linkurl;
		private string _tags;
		private string _summary;
		private string _author;
		private string _copyfrom;
		private string _content;
		/// <summary>
		/// Starts at 0, and nothing in this class increments it.
		/// </summary>
		private int _hits;
		/// <summary>
		/// Both dates are DateTime.MinValue until set, which lies outside SQL Server's datetime
		/// range.
		/// </summary>
		private System.DateTime _createtime;
		private System.DateTime _updatetime;
		/// <summary>
		/// Like the other bool fields, this is false until set.
		/// </summary>
		private bool _ischecked;

		public int aid
		{
			get { return _aid; }
			set { _aid = value; }
		}

		public int cid
		{
			get { return _cid; }
			set { _cid = value; }
		}

		public string title
		{
			get { return _title; }
			set { _title = value; }
		}

		public string fulltitle
		{
			get { return _fulltitle; }
			set { _fulltitle = value; }
		}

		public string titlecolor
		{
			get { return _titlecolor; }
			set { _titlecolor = value; }
		}

		public string titlestyle
		{
			get { return _titlestyle; }
			set { _titlestyle = value; }
		}

		public string includepicpath
		{
			get { return _includepicpath; }
			set { _includepicpath = value; }
		}

		public bool isincludepic
		{
			get { return _isincludepic; }
			set { _isincludepic = value; }
		}

		public bool iscommend
		{
			get { return _iscommend; }
			set { _iscommend = value; }
		}

		public bool istop
		{
			get { return _istop; }
			set { _istop = value; }
		}

		public bool islink
		{
			get { return _islink; }
			set { _islink = value; }
		}

		public string linkurl
		{
			get { return _linkurl; }
			set { _linkurl = value; }
		}

		public string tags
		{
			get { return _tags; }
			set { _tags = value; }
		}

		public string summary
		{
			get { return _summary; }
			set { _summary = value; }
		}

		public string author
		{
			get { return _author; }
			set { _author = value; }
		}

		public string copyfrom
		{
			get { return _copyfrom; }
			set { _copyfrom = value; }
		}

		public string content
		{
			get { return _content; }
			set { _content = value; }
		}

		public int hits
		{
			get { return _hits; }
			set { _hits = value; }
		}

		public System.DateTime createtime
		{
			get { return _createtime; }
			set { _createtime = value; }
		}

		public System.DateTime updatetime
		{
			get { return _updatetime; }
			set { _updatetime = value; }
		}

		public bool ischecked
		{
			get { return _ischecked; }
			set { _ischecked = value; }
		}
	}
}
