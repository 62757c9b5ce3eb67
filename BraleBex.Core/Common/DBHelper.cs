/*
 * Reads SQL Server catalog tables to list tables, views and stored procedures, fetch an object's
 * definition text and describe a table's columns. It also turns that column metadata into SQL
 * text. Each reading method opens its own connection from the given string, runs one text command,
 * maps each row by column position into a TableInfo or ColumnInfo, then closes the reader and
 * connection. GetColumns feeds BuildCreateTableSQL and FormatSqlVariantValue, and both of those
 * choose their output through ColumnInfo.DataType. FormatSqlVariantValue relies on the hex and
 * quoting helpers at the end of the class. All members are static and no state is shared between
 * calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using System.Collections.Generic;

namespace BraleBex.Core.Common
{
    public class DBHelper
    {
        private const string IfExistsCheckSQL =
            "IF {0} EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'{1}') AND type = 'C')\r\nBEGIN\r\n{3}\r\nEND\r\n";

        private const string DropTableSQL = @"DROP TABLE {0}";

        /// <summary>
        /// {0} is the table name and {1} the column list built by BuildCreateTableSQL, in which
        /// every entry already starts with its own line break.
        /// </summary>
        private const string CreateTableSQL =
"CREATE TABLE {0}\r\n({1}\r\n)";

        private const string InsertDataSQL = @"INSERT INTO {0}({1}) VALUES({2})";

        /// <summary>
        /// 获取一个数据库中所有表
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static List<TableInfo> GetTables(string connectionString)
        {
            // Lists user tables (xtype 'U') with their owner name from sysusers, leaves out
            // dtproperties, and orders the rows by object id.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("select sysobjects.[name] name,sysusers.name cuser,");
            strSQL.Append("sysobjects.xtype type,sysobjects.crdate dates ");
            strSQL.Append("from sysobjects,sysusers ");
            strSQL.Append("where sysusers.uid=sysobjects.uid ");
            strSQL.Append("and sysobjects.xtype='U' ");
            strSQL.Append("and  sysobjects.[name]<>'dtproperties' ");
            strSQL.Append("order by sysobjects.id");

            List<TableInfo> tList = new List<TableInfo>();
            TableInfo table;

            SqlConnection conn = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand(strSQL.ToString(), conn);
            command.CommandType = CommandType.Text;
            conn.Open();

            SqlDataReader DataReader = command.ExecuteReader();

            // Reader columns are taken by position: 0 name, 1 owner, 2 xtype, 3 crdate. The
            // query's select list must keep that order.
            while (DataReader.Read())
            {
                table = new TableInfo();
                table.Name = DataReader.GetString(0);
                table.User = DataReader.GetString(1);
                table.Type = DataReader.GetString(2);
                // crdate goes through DateTime.ToString, so the text follows the current culture's
                // date format.
                table.createdate = DataReader.GetValue(3).ToString();

                tList.Add(table);
            }
            DataReader.Close();
            conn.Close();

            return tList;
        }

        /// <summary>
        /// Same query and mapping as GetTables, but it selects views (xtype 'V').
        /// </summary>
        public static List<TableInfo> GetViews(string connectionString)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("select sysobjects.[name] name,sysusers.name cuser,");
            strSQL.Append("sysobjects.xtype type,sysobjects.crdate dates ");
            strSQL.Append("from sysobjects,sysusers ");
            strSQL.Append("where sysusers.uid=sysobjects.uid ");
            strSQL.Append("and sysobjects.xtype='V' ");
            strSQL.Append("and  sysobjects.[name]<>'dtproperties' ");
            strSQL.Append("order by sysobjects.id");

            List<TableInfo> tList = new List<TableInfo>();
            TableInfo table;

            SqlConnection conn = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand(strSQL.ToString(), conn);
            command.CommandType = CommandType.Text;
            conn.Open();

            SqlDataReader DataReader = command.ExecuteReader();

            while (DataReader.Read())
            {
                table = new TableInfo();
                table.Name = DataReader.GetString(0);
                table.User = DataReader.GetString(1);
                table.Type = DataReader.GetString(2);
                table.createdate = DataReader.GetValue(3).ToString();

                tList.Add(table);
            }
            DataReader.Close();
            conn.Close();

            return tList;
        }

        /// <summary>
        /// Same query and mapping as GetTables, but it selects stored procedures (xtype 'P');
        /// TableInfo carries these rows as well.
        /// </summary>
        public static List<TableInfo> GetProcedures(string connectionString)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("select sysobjects.[name] name,sysusers.name cuser,");
            strSQL.Append("sysobjects.xtype type,sysobjects.crdate dates ");
            strSQL.Append("from sysobjects,sysusers ");
            strSQL.Append("where sysusers.uid=sysobjects.uid ");
            strSQL.Append("and sysobjects.xtype='P' ");
            strSQL.Append("and  sysobjects.[name]<>'dtproperties' ");
            strSQL.Append("order by sysobjects.id");

            List<TableInfo> tList = new List<TableInfo>();
            TableInfo table;

            SqlConnection conn = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand(strSQL.ToString(), conn);
            command.CommandType = CommandType.Text;
            conn.Open();

            SqlDataReader DataReader = command.ExecuteReader();

            while (DataReader.Read())
            {
                table = new TableInfo();
                table.Name = DataReader.GetString(0);
                table.User = DataReader.GetString(1);
                table.Type = DataReader.GetString(2);
                table.createdate = DataReader.GetValue(3).ToString();

                tList.Add(table);
            }
            DataReader.Close();
            conn.Close();

            return tList;
        }

        /// <summary>
        /// Returns the definition text that syscomments holds for the object with this name. The
        /// name is matched without an owner, and ExecuteScalar takes only the first column of the
        /// first row. A name that nothing matches gives an empty string.
        /// </summary>
        public static string GetDefinitionInfo(string connectionString, string objName)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("select b.text ");
            strSQL.Append("from sysobjects a, syscomments b  ");
            strSQL.Append("where a.id = b.id  ");
            strSQL.Append(" and a.name= @objName");

            SqlConnection conn = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand(strSQL.ToString(), conn);
            command.CommandType = CommandType.Text;
            // The name is sent as a parameter rather than pasted into the SQL text. A null name is
            // sent as an empty string.
            command.Parameters.AddWithValue("@objName", objName ?? string.Empty);
            conn.Open();

            object obj = command.ExecuteScalar();

            conn.Close();



            return Convert.ToString(obj);
        }

        /// <summary>
        /// 获取数据库中一个表的所有列信息
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static List<ColumnInfo> GetColumns(string connectionString, string tableName)
        {
            // Returns one row per column of the table or view with this name, ordered by object id
            // and then colorder. The flags come back as '√' or '' and are turned into booleans
            // below. Scale comes back as 0 when the property is null.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ");
            strSQL.Append("colorder=a.colorder,");
            strSQL.Append("ColumnName=a.name,");
            strSQL.Append("TypeName=b.name, ");
            // nchar and nvarchar store two bytes per character, so a 40-byte nvarchar column is
            // reported with length 20; every other type keeps its byte length.
            strSQL.Append("Length=CASE WHEN b.name='nchar' THEN a.length/2 WHEN b.name='nvarchar' THEN a.length/2 ELSE a.length END,");
            strSQL.Append("Preci=COLUMNPROPERTY(a.id,a.name,'PRECISION'), ");
            strSQL.Append("Scale=isnull(COLUMNPROPERTY(a.id,a.name,'Scale'),0), ");
            strSQL.Append("IsIdentity=case when COLUMNPROPERTY( a.id,a.name,'IsIdentity')=1 then '√'else '' end,");
            // A column counts as primary key when it is a key column (sysindexkeys) of an index
            // whose name is also the name of a PK object (xtype 'PK') on the same table.
            strSQL.Append("isPK=case when exists(SELECT 1 FROM sysobjects where xtype='PK' and name in (");
            strSQL.Append("SELECT name FROM sysindexes WHERE id = a.id AND indid in( ");
            strSQL.Append("SELECT indid FROM sysindexkeys WHERE id = a.id AND colid=a.colid ");
            strSQL.Append("))) then '√' else '' end, ");
            strSQL.Append("cisNull=case when a.isnullable=1 then '√'else '' end, ");
            strSQL.Append("defaultVal=isnull(e.text,''), ");
            strSQL.Append("deText=isnull(g.[value],'') ");
            strSQL.Append("FROM syscolumns a ");
            strSQL.Append("left join systypes b on a.xusertype=b.xusertype ");
            // The inner join keeps only user tables and views. Since d.name is matched without an
            // owner, tables with the same name under two owners both return rows, grouped by
            // object id.
            strSQL.Append("inner join sysobjects d on a.id=d.id  and (d.xtype='U' or d.xtype='V') and  d.name<>'dtproperties' ");
            strSQL.Append("left join syscomments e on a.cdefault=e.id ");
            // Joined on object id and column id (smallid) to fetch the column's description text,
            // which becomes ColumnInfo.Summary.
            strSQL.Append("left join sysproperties g on a.id=g.id and a.colid=g.smallid ");
            strSQL.Append("where d.name=@tableName ");
            strSQL.Append("order by a.id,a.colorder ");

            List<ColumnInfo> colList = new List<ColumnInfo>();
            ColumnInfo column;
            SqlConnection conn = new SqlConnection(connectionString);
            SqlCommand command = new SqlCommand(strSQL.ToString(), conn);
            command.CommandType = CommandType.Text;
            command.Parameters.AddWithValue("@tableName", tableName ?? string.Empty);
            conn.Open();

            SqlDataReader DataReader = command.ExecuteReader();

            // Fields are read by position 0 to 10 in the order of the select list above, so adding
            // or moving a selected column means changing these indexes.
            while (DataReader.Read())
            {
                column = new ColumnInfo();
                column.OrderId = DataReader.GetValue(0).ToString();
                column.Name = DataReader.GetString(1);
                column.Type = DataReader.GetString(2);
                column.Length = DataReader.GetValue(3).ToString();
                column.Precision = DataReader.GetValue(4).ToString();
                column.Scale = DataReader.GetValue(5).ToString();
                // The query returns only '√' or '' for these three flags, so comparing with "√"
                // gives true or false.
                column.IsIdentity = (DataReader.GetString(6) == "√" ? true : false);
                column.IsPK = (DataReader.GetString(7) == "√" ? true : false);
                column.IsNull = (DataReader.GetString(8) == "√" ? true : false);
                column.DefaultValue = DataReader.GetString(9);
                column.Summary = DataReader.GetString(10);
                colList.Add(column);
            }

            DataReader.Close();
            conn.Close();

            return colList;
        }

        /// <summary>
        /// Turns the value of this column in the reader's current row into a SQL literal, looking
        /// the value up by column name. The form of the literal is chosen through column.DataType.
        /// </summary>
        private static string FormatSqlVariantValue(ColumnInfo column, SqlDataReader dr)
        {
            // NULL is written only when the column is marked nullable and the value is DBNull.
            if (column.IsNull && dr[column.Name] == DBNull.Value)
            {
                return "NULL";
            }

            switch (column.DataType)
            {
                case (SqlDataType.Bit):
                    // Written as 1 or 0, the way SQL Server takes bit literals.
                    return (((bool)dr[column.Name]) ? "1" : "0");

                case (SqlDataType.BigInt):
                case (SqlDataType.Int):
                case (SqlDataType.SmallInt):
                case (SqlDataType.TinyInt):
                    return dr[column.Name].ToString();

                case (SqlDataType.Char):
                case (SqlDataType.NChar):
                case (SqlDataType.NText):
                case (SqlDataType.NVarChar):
                case (SqlDataType.Text):
                case (SqlDataType.VarChar):
                    // Every text type gets the N prefix, and embedded single quotes are doubled,
                    // so it's becomes N'it''s'.
                    return EscapedQuotedSqlString(dr[column.Name].ToString());

                case (SqlDataType.DateTime):
                case (SqlDataType.SmallDateTime):
                    // Dates are written as ISO 8601, which the server reads the same whatever its
                    // language and date format.
                    return "'" + ((DateTime)dr[column.Name]).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";

                case (SqlDataType.Decimal):
                case (SqlDataType.Float):
                case (SqlDataType.Money):
                case (SqlDataType.Real):
                case (SqlDataType.SmallMoney):
                case (SqlDataType.Numeric):
                    // Formatted with the invariant culture, so 12.5 is written as 12.5 even where
                    // the current culture would write 12,5.
                    return Convert.ToString(dr[column.Name], CultureInfo.InvariantCulture);

                case (SqlDataType.Binary):
                case (SqlDataType.Image):
                case (SqlDataType.VarBinary):

                    // The hex literal is cast back to the column's type name with no length, so
                    // bytes 10 and 255 in a varbinary column give CAST(0x0AFF AS varbinary).
                    return string.Format(
                        CultureInfo.InvariantCulture,
                        "CAST({0} AS {1})",
                        ByteArrayToHexString((byte[])dr[column.Name]),
                        column.Type);

                // Reached for None, Timestamp and UniqueIdentifier, which have no case above.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds a CREATE TABLE script from GetColumns output, keeping the order of the list. A
        /// column whose DataType has no case below adds no entry and no separator.
        /// </summary>
        public static string BuildCreateTableSQL(List<ColumnInfo> cols, string tableName)
        {
            string strSplit = string.Empty;

            StringBuilder strSQL = new StringBuilder();

            foreach (ColumnInfo col in cols)
            {
                // The case groups decide how the type is written: the name alone, the name with
                // (Precision,Scale), or the name with (Length).
                switch (col.DataType)
                {
                    case SqlDataType.BigInt:
                    case SqlDataType.Binary:
                    case SqlDataType.Bit:
                    case SqlDataType.DateTime:
                    case SqlDataType.SmallDateTime:
                    case SqlDataType.Float:
                    case SqlDataType.Real:
                    case SqlDataType.Money:
                    case SqlDataType.SmallMoney:
                    case SqlDataType.Image:
                    case SqlDataType.Int:
                    case SqlDataType.SmallInt:
                    case SqlDataType.Timestamp:
                    case SqlDataType.TinyInt:
                    case SqlDataType.UniqueIdentifier:
                    case SqlDataType.VarBinary:
                        // Format order is separator, line break, [name], type, identity clause,
                        // null clause, pk clause. An Id int identity primary key becomes "\r\n[Id]
                        // int IDENTITY (1, 1) NOT NULL primary key", and empty clauses leave extra
                        // spaces behind.
                        strSQL.Append(string.Format("{4}\r\n[{0}] {1} {2} {3} {5}",
                            col.Name,
                            col.Type,
                            col.IsIdentity ? "IDENTITY (1, 1)" : "",
                            col.IsNull ? "NULL" : "NOT NULL",
                            strSplit,
                            col.IsPK ? "primary key" : ""));
                        break;

                    case SqlDataType.Decimal:
                    case SqlDataType.Numeric:
                        // Decimal and numeric columns carry precision and scale, so decimal with
                        // Precision "18" and Scale "2" is written as decimal(18,2).
                        strSQL.Append(string.Format("{4}\r\n[{0}] {1} {2} {3} {5}",
                            col.Name,
                            col.Type + "(" + col.Precision + "," + col.Scale + ")",
                            col.IsIdentity ? "IDENTITY (1, 1)" : "",
                            col.IsNull ? "NULL" : "NOT NULL",
                            strSplit,
                            col.IsPK ? "primary key" : ""));
                        break;

                    case SqlDataType.Char:
                    case SqlDataType.NChar:
                    case SqlDataType.NVarChar:
                    case SqlDataType.VarChar:
                        // Fixed- and variable-length text types carry Length, which GetColumns
                        // already reports in characters, as in nvarchar(50).
                        strSQL.Append(string.Format("{4}\r\n[{0}] {1} {2} {3} {5}",
                            col.Name,
                            col.Type + "(" + col.Length + ")",
                            col.IsIdentity ? "IDENTITY (1, 1)" : "",
                            col.IsNull ? "NULL" : "NOT NULL",
                            strSplit,
                            col.IsPK ? "primary key" : ""));
                        break;

                    case SqlDataType.NText:
                    case SqlDataType.Text:
                        // text and ntext are written without a length, like the first group.
                        strSQL.Append(string.Format("{4}\r\n[{0}] {1} {2} {3} {5}",
                            col.Name,
                            col.Type,
                            col.IsIdentity ? "IDENTITY (1, 1)" : "",
                            col.IsNull ? "NULL" : "NOT NULL",
                            strSplit,
                            col.IsPK ? "primary key" : ""));
                        break;

                    default:
                        continue;
                }

                // Set once an entry is written, so the first entry gets no leading comma and every
                // later one does.
                strSplit = ",";
            }

            // The table name is placed as given, with no brackets, giving for example "CREATE
            // TABLE Orders\r\n(\r\n[Id] int ... ,\r\n[Name] nvarchar(50) ...\r\n)".
            return string.Format(CreateTableSQL
                , tableName
                , strSQL.ToString()
                );
        }


        /// <summary>
        /// Writes "0x" followed by two uppercase hex digits per byte. An empty array gives just
        /// "0x".
        /// </summary>
        private static string ByteArrayToHexString(byte[] binValue)
        {
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("0x");
            foreach (byte temp in binValue)
            {
                // {0:X} drops leading zeros, so bytes below 16 get a 0 added by hand: 5 becomes
                // "05" and 171 becomes "AB".
                if (temp < 16)
                    strSQL.Append(
                        string.Format(
                            CultureInfo.InvariantCulture,
                                "0{0:X}",
                        temp
                        )
                    );
                else
                    strSQL.Append(
                        string.Format(
                            CultureInfo.InvariantCulture,
                                "{0:X}",
                        temp
                        )
                    );
            }

            return strSQL.ToString();
        }

        /// <summary>
        /// Wraps the escaped text in N'...', so it is read as a Unicode literal.
        /// </summary>
        private static string EscapedQuotedSqlString(string rawString)
        {
            return "N'" + EscapeString(rawString, '\'') + "'";
        }

        /// <summary>
        /// Doubles every occurrence of ch: with a single quote, it's becomes it''s. text must not
        /// be null.
        /// </summary>
        private static string EscapeString(string text, char ch)
        {
            string strChar = ch.ToString();
            return text.Replace(strChar, strChar + strChar);
        }
    }
}
