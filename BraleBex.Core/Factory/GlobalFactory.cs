/*
 * Runs SQL Server maintenance: two ways to back up, a restore, a log shrink, and a runner for
 * batches of SQL statements. The SQL-DMO backup and restore log in with SQL authentication from
 * explicit credentials. They turn any exception into false, and their finally blocks disconnect on
 * success and on failure. The SqlClient backup and RunSql use a connection string instead. The
 * SQL-DMO backup initializes the file, so the file holds one backup set, which is the set the
 * restore reads as file number 1. ShrinkDataBase builds one T-SQL batch and passes it to
 * Database.ExecuteNonQuery.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace BraleBex.Core.Factory
{
    /// <summary>
    /// 全局的静态方法
    /// </summary>
    public class GlobalFactory
    {
        /// <summary>
        /// 备份网站数据库
        /// </summary>
        /// <param name="servername"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dbname"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool BackupToFile(string servername, string userid, string password, string dbname, string filename)
        {
            SQLDMO.Backup oBackup = new SQLDMO.BackupClass();
            SQLDMO.SQLServer oSQLServer = new SQLDMO.SQLServerClass();
            try
            {
                // LoginSecure false makes Connect use the given userid and password instead of the
                // Windows login.
                oSQLServer.LoginSecure = false;
                oSQLServer.Connect(servername, userid, password);
                oBackup.Action = SQLDMO.SQLDMO_BACKUP_TYPE.SQLDMOBackup_Database;
                oBackup.Database = dbname;
                oBackup.Files = filename;
                oBackup.BackupSetName = dbname;
                oBackup.BackupSetDescription = dbname + "备份";
                // Initialize overwrites any backup sets already in filename, so the file holds
                // only this backup afterwards.
                oBackup.Initialize = true;
                oBackup.SQLBackup(oSQLServer);
            }
            catch (Exception)
            {
                // Any failure, from Connect to the backup itself, comes back only as false because
                // the exception is dropped. The finally block still runs DisConnect before the
                // value reaches the caller.
                return false;
            }
            finally
            {
                oSQLServer.DisConnect();
            }
            return true;
        }
        /// <summary>
        /// 恢复网站数据库 
        /// </summary>
        /// <param name="servername"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dbname"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool RestoreFromFile(string servername, string userid, string password, string dbname, string filename)
        {
            SQLDMO.Restore oRestore = new SQLDMO.RestoreClass();
            SQLDMO.SQLServer oSQLServer = new SQLDMO.SQLServerClass();
            try
            {
                oSQLServer.LoginSecure = false;
                oSQLServer.Connect(servername, userid, password);
                oRestore.Action = SQLDMO.SQLDMO_RESTORE_TYPE.SQLDMORestore_Database;
                oRestore.Database = dbname;
                oRestore.Files = filename;
                // File number 1 is the first backup set in the file, which is the single set
                // BackupToFile writes with Initialize on.
                oRestore.FileNumber = 1;
                // ReplaceDatabase lets the restore overwrite an existing database named dbname.
                oRestore.ReplaceDatabase = true;
                oRestore.SQLRestore(oSQLServer);
            }
            catch
            {
                return false;
            }
            finally
            {
                oSQLServer.DisConnect();
            }
            return true;
        }
        /// <summary>
        /// 压缩数据库
        /// </summary>
        public static void ShrinkDataBase(string shrinksize, string dbname)
        {
            // logname goes inside a quoted T-SQL string, so single quotes are doubled and line
            // breaks removed. dbname goes inside a bracketed identifier, where ] is doubled
            // instead.
            string logname = dbname.Replace("'", "''").Replace("\r", "").Replace("\n", "");
            int size;
            // TryParse leaves size at 0 when shrinksize is not a whole number, so the target log
            // size becomes 0 MB.
            int.TryParse(shrinksize, out size);
            StringBuilder sqlbuilder = new StringBuilder("SET NOCOUNT ON ");
            sqlbuilder.Append("DECLARE @LogicalFileName sysname, @MaxMinutes INT, @NewSize INT ");
            // Every fragment that carries a -- comment ends in \n. The other fragments are joined
            // only by spaces, so without that line break the comment would swallow the rest of the
            // batch.
            sqlbuilder.AppendFormat("USE [{0}] -- 要操作的数据库名\n", dbname.Replace("]", "]]"));
            // The log's logical name is taken to be dbname followed by _log. For "shop",
            // @LogicalFileName is shop_log.
            sqlbuilder.AppendFormat("SELECT @LogicalFileName = '{0}_log', -- 日志文件名\n", logname);
            sqlbuilder.Append("@MaxMinutes = 10, -- Limit on time allowed to wrap log.\n");
            sqlbuilder.AppendFormat("@NewSize = {0} -- 你想设定的日志文件的大小(M)\n", size);
            sqlbuilder.Append("-- Setup / initialize\n");
            sqlbuilder.Append("DECLARE @OriginalSize int ");
            sqlbuilder.Append("SELECT @OriginalSize = size ");
            sqlbuilder.Append("FROM sysfiles ");
            sqlbuilder.Append("WHERE name = @LogicalFileName ");
            sqlbuilder.Append("SELECT 'Original Size of ' + db_name() + ' LOG is ' + ");
            sqlbuilder.Append("CONVERT(VARCHAR(30),@OriginalSize) + ' 8K pages or ' + ");
            sqlbuilder.Append("CONVERT(VARCHAR(30),(@OriginalSize*8/1024)) + 'MB' ");
            sqlbuilder.Append("FROM sysfiles ");
            sqlbuilder.Append("WHERE name = @LogicalFileName ");
            // DummyTrans only produces log records through its insert and delete loop. It is
            // created in dbname and dropped after the final size report.
            sqlbuilder.Append("CREATE TABLE DummyTrans ");
            sqlbuilder.Append("(DummyColumn char (8000) not null) ");
            sqlbuilder.Append("DECLARE @Counter INT, ");
            sqlbuilder.Append("@StartTime DATETIME, ");
            sqlbuilder.Append("@TruncLog VARCHAR(255) ");
            sqlbuilder.Append("SELECT @StartTime = GETDATE(), ");
            sqlbuilder.Append("@TruncLog = 'BACKUP LOG ' + db_name() + ' WITH TRUNCATE_ONLY' ");
            sqlbuilder.Append("DBCC SHRINKFILE (@LogicalFileName, @NewSize) ");
            sqlbuilder.Append("EXEC (@TruncLog) ");
            sqlbuilder.Append("-- Wrap the log if necessary.\n");
            // The loop repeats while under 10 minutes have passed, the file is still its original
            // page count and the original size in MB exceeds the target. Example: 12800 pages is
            // 12800*8/1024 = 100 MB, which is above a 20 MB target, so passes continue until the
            // size changes or time runs out.
            sqlbuilder.Append("WHILE @MaxMinutes > DATEDIFF (mi, @StartTime, GETDATE()) -- time has not expired\n");
            sqlbuilder.Append("AND @OriginalSize = (SELECT size FROM sysfiles WHERE name = @LogicalFileName) ");
            sqlbuilder.Append("AND (@OriginalSize * 8 /1024) > @NewSize ");
            sqlbuilder.Append("BEGIN -- Outer loop.\n");
            sqlbuilder.Append("SELECT @Counter = 0 ");
            // Each pass runs min(@OriginalSize/16, 50000) insert/delete pairs and then truncates
            // the log again. For 12800 pages that is 800 pairs.
            sqlbuilder.Append("WHILE ((@Counter < @OriginalSize / 16) AND (@Counter < 50000)) ");
            sqlbuilder.Append("BEGIN -- update\n");
            sqlbuilder.Append("INSERT DummyTrans VALUES ('Fill Log') ");
            sqlbuilder.Append("DELETE DummyTrans ");
            sqlbuilder.Append("SELECT @Counter = @Counter + 1 ");
            sqlbuilder.Append("END ");
            sqlbuilder.Append("EXEC (@TruncLog) ");
            sqlbuilder.Append("END ");
            sqlbuilder.Append("SELECT 'Final Size of ' + db_name() + ' LOG is ' + ");
            sqlbuilder.Append("CONVERT(VARCHAR(30),size) + ' 8K pages or ' + ");
            sqlbuilder.Append("CONVERT(VARCHAR(30),(size*8/1024)) + 'MB' ");
            sqlbuilder.Append("FROM sysfiles ");
            sqlbuilder.Append("WHERE name = @LogicalFileName ");
            sqlbuilder.Append("DROP TABLE DummyTrans ");
            sqlbuilder.Append("SET NOCOUNT OFF ");
            Database.ExecuteNonQuery(CommandType.Text, sqlbuilder.ToString());
        }
        /// <summary>
        /// 备份数据库
        /// </summary>
        /// <param name="dbname"></param>
        /// <param name="filename"></param>
        public static bool BackupToFile(string connstr, string dbname, string filename)
        {
            using (SqlConnection conn = new SqlConnection(connstr))
            {
                // BACKUP DATABASE runs through SqlClient with dbname bracket-escaped and filename
                // quote-escaped. There is no catch, so errors from Open or the backup reach the
                // caller, and true is returned only after the statement finishes.
                string squery = string.Format("backup database [{0}] to disk='{1}'", dbname.Replace("]", "]]"), filename.Replace("'", "''"));
                conn.Open();
                SqlCommand cmd = new SqlCommand(squery, conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }
            return true;
        }
        public static void ClearDBLog(string dbname)
        {
        }
        /// <summary>
        /// 执行Sql语句
        /// </summary>
        /// <param name="sql"></param>
        public string RunSql(string sql)
        {
            // Stays empty when sql is empty or every statement succeeds. Otherwise it collects one
            // message per failed chunk.
            string error = "";
            if (sql != "")
            {
                //创建链接
                SqlConnection conn = new SqlConnection(Common.SiteConfig.Instance().DBConnectionstring);
                conn.Open();
                String[] sqlarray = Common.Utils.SplitString(sql, "--/* SQL Separator */--");
                foreach (string tmpsql in sqlarray)
                {
                    if (Common.Utils.StrIsNullOrEmpty(tmpsql)) continue;
                    //执行SQL
                    using (SqlTransaction sqlTrans = conn.BeginTransaction())
                    {
                        try
                        {
                            new SqlCommand(tmpsql, conn, sqlTrans).ExecuteNonQuery();
                            sqlTrans.Commit();
                        }
                        catch (Exception ex)
                        {
                            sqlTrans.Rollback();
                            // Quotes become spaces and backslashes become slashes before line
                            // breaks are turned into literal \r\n escapes. That order keeps the
                            // escapes' own backslashes. \r\n is replaced before the lone \r and
                            // \n, so "a\r\nb's" ends up as a\r\nb s with one escape pair, then <br
                            // /> is appended.
                            string messages = ex.Message.Replace("'", " ");
                            messages = messages.Replace("\\", "/");
                            messages = messages.Replace("\r\n", "\\r\\n");
                            messages = messages.Replace("\r", "\\r");
                            messages = messages.Replace("\n", "\\n");
                            error += messages+"<br />";
                        }
                    }
                }
                conn.Close();
            }
            return error;
        }
    }
}
