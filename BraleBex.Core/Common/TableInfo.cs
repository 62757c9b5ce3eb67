/*
 * Holds one row from DBHelper.GetTables, GetViews or GetProcedures: the object name, its owner,
 * the xtype code ('U', 'V' or 'P') and the creation date as culture-formatted text. Every field
 * starts empty.
 */
using System;

namespace BraleBex.Core.Common
{
	/// <summary>
	/// 表信息类 
	/// </summary>
	public class TableInfo 
	{
		private string _name = string.Empty;
		public string Name 
		{
			get { return _name; }
			set { _name = value; }
		}

		private string _user = string.Empty;
		public string User 
		{
			get { return _user; }
			set { _user = value; }
		}

		private string _type = string.Empty;
		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}

		private string _createdate = string.Empty;
		public string createdate
		{
			get { return _createdate; }
			set { _createdate = value; }
		}
	}
}
