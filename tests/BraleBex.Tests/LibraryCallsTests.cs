/*
 * Integration tests for library calls: database backup and restore, batch SQL execution,
 * shrinking, the schema catalog, the new-house message board and the cached area list. Two tests
 * also drive the administrator's database page over HTTP through WebSession and check the files it
 * writes. The connection string and the server name taken from it are read once and shared by all
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using BraleBex.Core.Business;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Tests.Support;
using Xunit;

namespace BraleBex.Tests
{
    /// <summary>Library calls that no page makes: backups, RunSql, the catalog, the message board, the area cache.</summary>
    public class LibraryCallsTests
    {
        private static readonly string ConnStr = ConfigurationManager.ConnectionStrings["BraleBex"].ConnectionString;
        /// <summary>
        /// The server name comes from the connection string's data source, so the overloads that
        /// take a server reach the same server as the connection-string overload.
        /// </summary>
        private static readonly string Server = new System.Data.SqlClient.SqlConnectionStringBuilder(ConnStr).DataSource;

        private static string BackupFile()
        {
            // Each call yields a new .bak name under the temp folder, so two backups in one test
            // do not overwrite each other.
            return Path.Combine(Path.GetTempPath(), Db.Unique("bralebex-") + ".bak");
        }

        [Fact]
        public void BackupsBothWaysAndRestoreBringBackADeletedRow()
        {
            string name = Db.Unique("备份");
            // A marker row is inserted before the backups so that a later restore can be proved by
            // the marker's return.
            Db.Scalar("insert into hf_areas (name) values (@p0)", name);
            string dmoFile = BackupFile(), cmdFile = BackupFile();
            // One backup names the server, login, password and database separately, and the other
            // takes the connection string. Both must report success and leave a file.
            Assert.True(GlobalFactory.BackupToFile(Server, "sa", "bralebex", "BraleBex", dmoFile));
            Assert.True(GlobalFactory.BackupToFile(ConnStr, "BraleBex", cmdFile));
            Assert.True(File.Exists(dmoFile) && File.Exists(cmdFile));
            // The marker is deleted after the backups, so only a restore can bring it back.
            Db.Scalar("delete hf_areas where name=@p0", name);
            // Restoring from the connection-string backup shows that this file is usable.
            Assert.True(GlobalFactory.RestoreFromFile(Server, "sa", "bralebex", "BraleBex", cmdFile));
            Assert.Equal(1, Db.Int("select count(*) from hf_areas where name=@p0", name));
            // A path that does not exist makes RestoreFromFile return false.
            Assert.False(GlobalFactory.RestoreFromFile(Server, "sa", "bralebex", "BraleBex", "/nonexistent/x.bak"));
        }

        /// <summary>The file the database page's SQL-DMO backup writes today (the BACKUP command's adds ".bak").</summary>
        private static string PageBackupFile()
        {
            // The path climbs from the test assembly's folder to the web project's backupfiles
            // folder. It ends with the day formatted as yyyyMMdd, with no extension.
            return Path.Combine(Path.GetDirectoryName(typeof(LibraryCallsTests).Assembly.Location), "../../../../../BraleBex.Web/src/backupfiles", DateTime.Now.ToString("yyyyMMdd"));
        }

        [Fact]
        public void DatabasePageMakesBothBackupsForTheAdministrator()
        {
            WebSession web = new WebSession();
            Assert.True(web.Login("admin", "admin888"));
            string file = PageBackupFile();
            // File.Delete ignores missing files, and clearing both names first means that any file
            // found later was written by this run.
            File.Delete(file);
            File.Delete(file + ".bak");
            web.Get("/backend/database.aspx");
            // The SQL-DMO button takes the server and password from the form, while the command
            // button is posted with no fields.
            Assert.Contains("alert('成功备份数据库！')", web.Post(new Dictionary<string, string> { { "txtservername", Server }, { "txtpassword", "bralebex" } }, "btnBackup"));
            Assert.Contains("alert('成功备份数据库！')", web.Post(null, "btnBackupWithCmd"));
            Assert.True(File.Exists(file));
            // The command backup lives beside the DMO file with ".bak" added, and restoring it
            // proves it is complete.
            Assert.True(GlobalFactory.RestoreFromFile(Server, "sa", "bralebex", "BraleBex", Path.GetFullPath(file + ".bak")));
            // A database name that does not exist turns the same button's result into the failure
            // alert.
            Assert.Contains("alert('备份数据库失败", web.Post(new Dictionary<string, string> { { "txtdbname", "nosuchdb" } }, "btnBackup"));
        }

        [Fact]
        public void DatabasePageRefusesTheSqlDmoBackupWithAWrongPassword()
        {
            WebSession web = new WebSession();
            Assert.True(web.Login("admin", "admin888"));
            string file = PageBackupFile();
            File.Delete(file);
            web.Get("/backend/database.aspx");
            // The wrong password gives the failure alert. Because the file was deleted beforehand,
            // its absence shows nothing was written.
            Assert.Contains("alert('备份数据库失败", web.Post(new Dictionary<string, string> { { "txtservername", Server }, { "txtpassword", "wrong" } }, "btnBackup"));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void RunSqlAppliesEachPartAndReturnsTheErrorsOfFailingOnes()
        {
            string name = Db.Unique("runsql"), undone = Db.Unique("runsql");
            // The script is split on the separator marker into three parts. The first inserts, the
            // second fails on a missing table, and the third holds a good insert followed by a
            // failing one.
            string error = new GlobalFactory().RunSql("insert into hf_areas (name) values ('" + name + "')--/* SQL Separator */--insert into hf_nosuchtable values (1)"
                + "--/* SQL Separator */--insert into hf_areas (name) values ('" + undone + "') insert into hf_nosuchtable values (2)");
            // The returned text gathers the failing parts' messages, each followed by an HTML
            // break.
            Assert.Contains("hf_nosuchtable", error);
            Assert.EndsWith("<br />", error);
            // The first part stays committed although later parts fail.
            Assert.Equal(1, Db.Int("select count(*) from hf_areas where name=@p0", name));
            Assert.Equal(0, Db.Int("select count(*) from hf_areas where name=@p0", undone)); // a failing part is rolled back whole
            // An empty script yields an empty error string.
            Assert.Equal("", new GlobalFactory().RunSql(""));
        }

        [Fact]
        public void ShrinkDataBaseRunsToCompletion()
        {
            // These calls only need to finish without an exception; the first argument is passed
            // as given.
            GlobalFactory.ShrinkDataBase("10", "BraleBex");
            GlobalFactory.ClearDBLog("BraleBex");
        }

        [Fact]
        public void CatalogDescribesTablesViewsProceduresAndColumns()
        {
            List<TableInfo> tables = DBHelper.GetTables(ConnStr);
            // Tables are reported together with their owning schema user, and views are listed
            // separately.
            Assert.Contains(tables, t => t.Name == "hf_houses" && t.User == "dbo");
            Assert.DoesNotContain(DBHelper.GetViews(ConnStr), t => t.Name == "hf_houses");
            Assert.Contains(DBHelper.GetProcedures(ConnStr), t => t.Name == "proc_listPage");
            // The definition text of the procedure names it, and an object that does not exist
            // yields an empty string.
            Assert.Contains("proc_listPage", DBHelper.GetDefinitionInfo(ConnStr, "proc_listPage"));
            Assert.Equal("", DBHelper.GetDefinitionInfo(ConnStr, "no_such_object"));
            List<ColumnInfo> cols = DBHelper.GetColumns(ConnStr, "hf_houses");
            // Length and Scale come back as strings, so they are compared with "50" and "2".
            ColumnInfo hid = cols.Find(c => c.Name == "hid"), title = cols.Find(c => c.Name == "title"), money = cols.Find(c => c.Name == "sellmoney");
            Assert.True(hid.IsIdentity && hid.IsPK && !hid.IsNull);
            Assert.Equal("int", hid.Type);
            Assert.Equal("varchar", title.Type);
            Assert.Equal("50", title.Length);
            Assert.Equal("decimal", money.Type);
            Assert.Equal("2", money.Scale);
            Assert.False(title.IsIdentity || title.IsPK);
        }

        [Fact]
        public void NewHouseBoardAddUpdateGetListAndDelete()
        {
            // A random house id keeps this test's message apart from other rows.
            int hid = new Random().Next(100000, 900000);
            NewHouseBoardFactory.AddNewHouseBoard(new NewHouseBoard { hid = hid, content = "价格多少？", nickname = "访客", ip = "127.0.0.1", datecreated = DateTime.Now, reply = "", tel = "", email = "" });
            // Index 0 is the one message added for this hid, and its generated bid is used by the
            // calls below.
            NewHouseBoard board = NewHouseBoardFactory.GetAllByHid(hid)[0];
            board.reply = "请来电咨询";
            board.ischecked = true;
            // Only the reply and the checked flag change, and the read-back shows the content
            // untouched.
            NewHouseBoardFactory.UpdateNewHouseBoard(board);
            NewHouseBoard read = NewHouseBoardFactory.GetNewHouseBoardByBid(board.bid);
            Assert.Equal("价格多少？", read.content);
            Assert.Equal("请来电咨询", read.reply);
            Assert.True(read.ischecked);
            NewHouseBoardFactory.DeleteByBid(board.bid);
            // After the delete, the list for the hid is empty and the lookup by bid returns null.
            Assert.Empty(NewHouseBoardFactory.GetAllByHid(hid));
            Assert.Null(NewHouseBoardFactory.GetNewHouseBoardByBid(board.bid));
        }

        [Fact]
        public void AreaListIsCachedUntilItsKeyIsCleared()
        {
            // The first call fills the cache. Adding an area through the factory does not refresh
            // it, so the same DataTable instance comes back.
            DataTable first = AreaBLL.GetAll();
            AreaFactory.AddArea(new Area { name = Db.Unique("新区") });
            Assert.Same(first, AreaBLL.GetAll());
            // Removing the cache key forces a reload, and the reloaded table includes the added
            // row.
            CacheHelper.RemoveObject(AreaBLL.listcachekey);
            Assert.Equal(first.Rows.Count + 1, AreaBLL.GetAll().Rows.Count);
        }
    }
}
