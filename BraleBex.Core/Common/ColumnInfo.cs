/*
 * Holds the metadata of one table or view column as DBHelper.GetColumns reads it, with every text
 * field starting as an empty string. Length, Precision and Scale are kept as the text of the
 * values the reader returned, and the three flags are booleans. DataType turns the stored type
 * name into a SqlDataType member. DBHelper switches on that member to decide how the column is
 * scripted in CREATE TABLE and how its values become SQL literals.
 */
using System;

namespace BraleBex.Core.Common
{
	/// <summary>
	/// 列信息
	/// </summary>
	public class ColumnInfo 
	{
		private string _orderId = string.Empty;
		/// <summary>
		/// Holds the column's colorder as text, so a string sort would put "10" before "2";
		/// GetColumns already returns the list ordered by colorder.
		/// </summary>
		public string OrderId
		{
			get { return _orderId; }
			set { _orderId = value; }
		}

		private string _name = string.Empty;
		public string Name 
		{
			get { return _name; }
			set { _name = value; }
		}

		private string _type = string.Empty;
		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}

        /// <summary>
        /// Matching is exact and case-sensitive, so "INT", "xml" or "sql_variant" give None.
        /// BuildCreateTableSQL leaves a None column out of the script, and FormatSqlVariantValue
        /// returns an empty string for it.
        /// </summary>
        public SqlDataType DataType
        {
            get
            {
                switch (this._type)
                {
                    case "bit":
                        return SqlDataType.Bit;
                    case "bigint":
                        return SqlDataType.BigInt;
                    case "int":
                        return SqlDataType.Int;
                    case "smallint":
                        return SqlDataType.SmallInt;
                    case "tinyint":
                        return SqlDataType.TinyInt;
                    case "decimal":
                        return SqlDataType.Decimal;
                    case "numeric":
                        return SqlDataType.Numeric;
                    case "money":
                        return SqlDataType.Money;
                    case "smallmoney":
                        return SqlDataType.SmallMoney;
                    case "float":
                        return SqlDataType.Float;
                    case "real":
                        return SqlDataType.Real;
                    case "datetime":
                        return SqlDataType.DateTime;
                    case "smalldatetime":
                        return SqlDataType.SmallDateTime;
                    case "char":
                        return SqlDataType.Char;
                    case "varchar":
                        return SqlDataType.VarChar;
                    case "text":
                        return SqlDataType.Text;
                    case "nchar":
                        return SqlDataType.NChar;
                    case "nvarchar":
                        return SqlDataType.NVarChar;
                    case "ntext":
                        return SqlDataType.NText;
                    case "binary":
                        return SqlDataType.Binary;
                    case "varbinary":
                        return SqlDataType.VarBinary;
                    case "image":
                        return SqlDataType.Image;
                    case "timestamp":
                        return SqlDataType.Timestamp;
                    case "uniqueidentifier":
                        return SqlDataType.UniqueIdentifier;
                    default:
                        return SqlDataType.None;
                }
            }
        }

		private string _length = string.Empty;
		/// <summary>
		/// For nchar and nvarchar, GetColumns halves the stored byte length into a character count,
		/// so nvarchar with a length of 100 bytes gives "50". For other types it keeps the byte
		/// length.
		/// </summary>
		public string Length
		{
			get { return _length; }
			set { _length = value; }
		}

		private string _precision = string.Empty;
		/// <summary>
		/// Text of COLUMNPROPERTY PRECISION; for decimal and numeric columns BuildCreateTableSQL
		/// writes it with Scale, as decimal(18,2).
		/// </summary>
		public string Precision
		{
			get { return _precision; }
			set { _precision = value; }
		}

		private string _scale = string.Empty;
		public string Scale
		{
			get { return _scale; }
			set { _scale = value; }
		}

		private bool _isIdentity = false;
		/// <summary>
		/// When true, BuildCreateTableSQL writes IDENTITY (1, 1) for the column, whatever seed and
		/// increment the source column had.
		/// </summary>
		public bool IsIdentity
		{
			get { return _isIdentity; }
			set { _isIdentity = value; }
		}

		private bool _isPK = false;
		/// <summary>
		/// Set for each column that is a key column of a primary-key index; BuildCreateTableSQL
		/// adds a "primary key" clause to that column's own entry.
		/// </summary>
		public bool IsPK
		{
			get { return _isPK; }
			set { _isPK = value; }
		}

		private bool _isNull = false;
		/// <summary>
		/// True when the column allows NULL; FormatSqlVariantValue writes the literal NULL only
		/// when this is true and the value is DBNull.
		/// </summary>
		public bool IsNull
		{
			get { return _isNull; }
			set { _isNull = value; }
		}

		private string _defaultValue = string.Empty;
		/// <summary>
		/// Default definition text from syscomments, or an empty string when the column has no
		/// default.
		/// </summary>
		public string DefaultValue
		{
			get { return _defaultValue; }
			set { _defaultValue = value; }
		}

		private string _summary = string.Empty;
		/// <summary>
		/// Value of the column's entry in sysproperties, or an empty string when it has none.
		/// </summary>
		public string Summary
		{
			get { return _summary; }
			set { _summary = value; }
		}
	}

	/// <summary>
	/// Target of ColumnInfo.DataType, where None stands for every type name that has no case.
	/// </summary>
	public enum SqlDataType
    {
        None = 0,
        BigInt = 1,
        Binary = 2,
        Bit = 3,
        Char = 4,
        DateTime = 6,
        Decimal = 7,
        Float = 8,
        Image = 9,
        Int = 10,
        Money = 11,
        NChar = 12,
        NText = 13,
        NVarChar = 14,
        NVarCharMax = 15,
        Real = 16,
        SmallDateTime = 17,
        SmallInt = 18,
        SmallMoney = 19,
        Text = 20,
        Timestamp = 21,
        TinyInt = 22,
        UniqueIdentifier = 23,
        VarBinary = 28,
        VarChar = 30,
        Numeric = 35
    }
}
