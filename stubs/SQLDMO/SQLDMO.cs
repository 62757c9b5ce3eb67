// Stand-in for the SQL-DMO COM library: the SQLServer, Backup and Restore members GlobalFactory calls,
// sending BACKUP / RESTORE DATABASE over a System.Data.SqlClient connection.
using System.Data.SqlClient;

namespace SQLDMO
{
    public enum SQLDMO_BACKUP_TYPE { SQLDMOBackup_Database = 0 }

    public enum SQLDMO_RESTORE_TYPE { SQLDMORestore_Database = 0 }

    public interface SQLServer
    {
        bool LoginSecure { get; set; }
        void Connect(string ServerName, string Login, string Password);
        void DisConnect();
    }

    public class SQLServerClass : SQLServer
    {
        private SqlConnection _connection;

        public bool LoginSecure { get; set; }

        /// <summary>Opens a connection to ServerName, used as the Data Source as given ("host,port").</summary>
        public void Connect(string ServerName, string Login, string Password)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.DataSource = ServerName;
            if (LoginSecure) csb.IntegratedSecurity = true;
            else { csb.UserID = Login; csb.Password = Password; }
            DisConnect();
            _connection = new SqlConnection(csb.ConnectionString);
            _connection.Open();
        }

        public void DisConnect()
        {
            if (_connection != null) _connection.Dispose();
            _connection = null;
        }

        internal void Execute(string sql)
        {
            using (SqlCommand cmd = new SqlCommand(sql, _connection))
            {
                cmd.CommandTimeout = 0;
                cmd.ExecuteNonQuery();
            }
        }

        internal static string Name(string s) { return "[" + s.Replace("]", "]]") + "]"; }

        internal static string Text(string s) { return "'" + s.Replace("'", "''") + "'"; }
    }

    public interface Backup
    {
        SQLDMO_BACKUP_TYPE Action { get; set; }
        string Database { get; set; }
        string Files { get; set; }
        string BackupSetName { get; set; }
        string BackupSetDescription { get; set; }
        bool Initialize { get; set; }
        void SQLBackup(SQLServer ServerObject);
    }

    public class BackupClass : Backup
    {
        public SQLDMO_BACKUP_TYPE Action { get; set; }
        public string Database { get; set; }
        public string Files { get; set; }
        public string BackupSetName { get; set; }
        public string BackupSetDescription { get; set; }
        public bool Initialize { get; set; }

        /// <summary>
        /// Action is ignored here, so this always issues a full BACKUP DATABASE, while in SQL-DMO
        /// Action can also pick differential, file or log backups.
        /// </summary>
        public void SQLBackup(SQLServer ServerObject)
        {
            string sql = "BACKUP DATABASE " + SQLServerClass.Name(Database) + " TO DISK = " + SQLServerClass.Text(Files)
                + " WITH " + (Initialize ? "INIT" : "NOINIT");
            if (BackupSetName != null) sql += ", NAME = N" + SQLServerClass.Text(BackupSetName);
            if (BackupSetDescription != null) sql += ", DESCRIPTION = N" + SQLServerClass.Text(BackupSetDescription);
            ((SQLServerClass)ServerObject).Execute(sql);
        }
    }

    public interface Restore
    {
        SQLDMO_RESTORE_TYPE Action { get; set; }
        string Database { get; set; }
        string Files { get; set; }
        int FileNumber { get; set; }
        bool ReplaceDatabase { get; set; }
        void SQLRestore(SQLServer ServerObject);
    }

    public class RestoreClass : Restore
    {
        public SQLDMO_RESTORE_TYPE Action { get; set; }
        public string Database { get; set; }
        public string Files { get; set; }
        public int FileNumber { get; set; }
        public bool ReplaceDatabase { get; set; }

        /// <summary>
        /// Action is ignored here too, so only a whole-database restore is done, while in SQL-DMO
        /// Action can also pick a file or log restore.
        /// </summary>
        public void SQLRestore(SQLServer ServerObject)
        {
            string sql = "RESTORE DATABASE " + SQLServerClass.Name(Database) + " FROM DISK = " + SQLServerClass.Text(Files)
                + " WITH FILE = " + FileNumber + (ReplaceDatabase ? ", REPLACE" : "");
            ((SQLServerClass)ServerObject).Execute(sql);
        }
    }
}
