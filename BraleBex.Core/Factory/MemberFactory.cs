/*
 * Stores and loads site members in hf_members, mapping each row to and from a Member object.
 * Inserts and updates go through the Database helper with every value sent as a typed parameter.
 * Delete and lookup by uid join the int straight into the SQL text instead. Reads come in three
 * forms: one member by uid, one by username, or a page of members from the proc_listPage stored
 * procedure, which opens its own SqlConnection from SiteConfig rather than going through Database.
 * The three read paths copy columns into Member with identical code, so a column added or renamed
 * in the table must be changed in each of them and in the insert and update lists.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BraleBex.Core.Model;
using BraleBex.Core.Common;

namespace BraleBex.Core.Factory
{
    /// <summary>
    /// 会员处理类
    /// </summary>
    public class MemberFactory
    {
        #region 会员操作

        /// <summary>
        /// 添加会员
        /// </summary>
        /// <param name="info"></param>
        public static void AddMember(Member info)
        {
            // uid is not in the column list, so any value in info.uid is ignored and the new row's
            // uid comes from the table itself. Every other column, including datecreated,
            // lastvisit and visittimes, comes from info, so the caller must set them before
            // calling.
            string sql = "INSERT INTO [hf_members] ([username] ,[password] ,[email] ,[tel] ,[avatar] ,[usertype] ,[realname] ,[companyname] ,[companyaddress] ,[companytel] ,[datecreated] ,[lastvisit] ,[visittimes] ,[ischecked] ) VALUES (@username,@password,@email,@tel,@avatar,@usertype,@realname,@companyname,@companyaddress,@companytel,@datecreated,@lastvisit,@visittimes,@ischecked)";
            // Parameters are bound by name, so their order here does not need to match the column
            // order in the SQL.
            SqlParameter[] parms = {
                    Database.MakeInParam("@username", SqlDbType.VarChar, 50, info.username),
                    Database.MakeInParam("@password", SqlDbType.VarChar, 32, info.password),
                    Database.MakeInParam("@email", SqlDbType.VarChar, 100, info.email),
                    Database.MakeInParam("@tel", SqlDbType.VarChar, 20, info.tel),
                    Database.MakeInParam("@avatar", SqlDbType.VarChar, 100, info.avatar),
                    Database.MakeInParam("@usertype", SqlDbType.TinyInt, 1, info.usertype),
                    Database.MakeInParam("@realname", SqlDbType.VarChar, 20, info.realname),
                    Database.MakeInParam("@companyname", SqlDbType.VarChar, 50, info.companyname),
                    Database.MakeInParam("@companyaddress", SqlDbType.VarChar, 50, info.companyaddress),
                    Database.MakeInParam("@companytel", SqlDbType.VarChar, 20, info.companytel),
                    Database.MakeInParam("@datecreated", SqlDbType.DateTime, 8, info.datecreated),
                    Database.MakeInParam("@lastvisit", SqlDbType.DateTime, 8, info.lastvisit),
                    Database.MakeInParam("@visittimes", SqlDbType.Int, 4, info.visittimes),
                    Database.MakeInParam("@ischecked", SqlDbType.Bit, 1, info.ischecked)
            };

            // Nothing is returned, so an insert that fails surfaces only as an exception from this
            // call.
            Database.ExecuteNonQuery(CommandType.Text, sql, parms);
        }

        /// <summary>
        /// 删除会员
        /// </summary>
        /// <param name="uid"></param>
        public static void DeleteMember(int uid)
        {
            // uid is an int, so the concatenated SQL stays a single delete of one member.
            string sql = "delete from hf_members where uid=" + uid;
            // A uid that matches no row deletes nothing and raises no error.
            Database.ExecuteNonQuery(CommandType.Text, sql);
        }

        /// <summary>
        /// 更新会员
        /// </summary>
        /// <param name="info"></param>
        public static void UpdateMember(Member info)
        {
            // Every column is overwritten from info, including password and datecreated. info must
            // therefore carry the member's full current state, for example as loaded by
            // GetMemberByUid, because any field left empty replaces the stored value. A uid that
            // matches no row changes nothing.
            string sql = @"UPDATE [hf_members] set 
                            [username] = @username,
                            [password] = @password,
                            [email] = @email,
                            [tel] = @tel,
                            [avatar] = @avatar,
                            [usertype] = @usertype,
                            [realname] = @realname,
                            [companyname] = @companyname,
                            [companyaddress] = @companyaddress,
                            [companytel] = @companytel,
                            [datecreated] = @datecreated,
                            [lastvisit] = @lastvisit,
                            [visittimes] = @visittimes,
                            [ischecked] = @ischecked WHERE [uid] = @uid";
            // @uid comes first in this array but is used only in the WHERE clause; binding is by
            // name, so the order does not matter.
            SqlParameter[] parms = {
                    Database.MakeInParam("@uid", SqlDbType.Int, 4, info.uid),
                    Database.MakeInParam("@username", SqlDbType.VarChar, 50, info.username),
                    Database.MakeInParam("@password", SqlDbType.VarChar, 32, info.password),
                    Database.MakeInParam("@email", SqlDbType.VarChar, 100, info.email),
                    Database.MakeInParam("@tel", SqlDbType.VarChar, 20, info.tel),
                    Database.MakeInParam("@avatar", SqlDbType.VarChar, 100, info.avatar),
                    Database.MakeInParam("@usertype", SqlDbType.TinyInt, 1, info.usertype),
                    Database.MakeInParam("@realname", SqlDbType.VarChar, 20, info.realname),
                    Database.MakeInParam("@companyname", SqlDbType.VarChar, 50, info.companyname),
                    Database.MakeInParam("@companyaddress", SqlDbType.VarChar, 50, info.companyaddress),
                    Database.MakeInParam("@companytel", SqlDbType.VarChar, 20, info.companytel),
                    Database.MakeInParam("@datecreated", SqlDbType.DateTime, 8, info.datecreated),
                    Database.MakeInParam("@lastvisit", SqlDbType.DateTime, 8, info.lastvisit),
                    Database.MakeInParam("@visittimes", SqlDbType.Int, 4, info.visittimes),
                    Database.MakeInParam("@ischecked", SqlDbType.Bit, 1, info.ischecked)
            };

            Database.ExecuteNonQuery(CommandType.Text, sql, parms);
        }

        /// <summary>
        /// 更新头像
        /// </summary>
        /// <param name="avatar"></param>
        /// <param name="uid"></param>
        public static void UpdateAvatar(string avatar, int uid)
        {
            // Changes only the avatar column, unlike UpdateMember, so it needs no fully loaded
            // Member.
            string sql = "update hf_members set avatar=@avatar where uid=@uid";
            SqlParameter[] parms = {
                    Database.MakeInParam("@uid", SqlDbType.Int, 4, uid),
                    Database.MakeInParam("@avatar", SqlDbType.VarChar, 100, avatar)
            };

            Database.ExecuteNonQuery(CommandType.Text, sql, parms);
        }

        /// <summary>
        /// 更新最后登录时间
        /// </summary>
        /// <param name="username"></param>
        public static void UpdateLastvisit(string username)
        {
            // Stamps the web server's local time, not the database clock. Every row with this
            // username is updated, an unknown name updates nothing, and visittimes is left
            // unchanged.
            string sql = "update hf_members set lastvisit=@lastvisit where username=@username";
            SqlParameter[] parms = {                    
                    Database.MakeInParam("@username", SqlDbType.VarChar, 50, username),
                    Database.MakeInParam("@lastvisit", SqlDbType.DateTime, 8, DateTime.Now)
            };

            Database.ExecuteNonQuery(CommandType.Text, sql, parms);
        }

        /// <summary>
        /// 按Uid获取实体对象
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static Member GetMemberByUid(int uid)
        {
            // uid is an int, so joining it into the SQL text cannot change the statement's shape.
            string sql = "select * from hf_members where uid=" + uid;
            // Tables[0] holds the result of this single select; an unknown uid gives an empty
            // table rather than an exception.
            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];

            // Stays null when no row matches, so callers must check for null.
            Member info = null;

            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];

                info = new Member();
                info.avatar = dr["avatar"].ToString();
                info.companyaddress = dr["companyaddress"].ToString();
                info.companyname = dr["companyname"].ToString();
                info.companytel = dr["companytel"].ToString();
                // Values round-trip through ToString and Parse; a NULL column becomes an empty
                // string and makes DateTime.Parse, bool.Parse or int.Parse throw.
                info.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                info.email = dr["email"].ToString();
                // bool.Parse accepts the "True"/"False" text that a bit column's boolean value
                // produces through ToString.
                info.ischecked = bool.Parse(dr["ischecked"].ToString());
                info.lastvisit = DateTime.Parse(dr["lastvisit"].ToString());
                info.password = dr["password"].ToString();
                info.realname = dr["realname"].ToString();
                info.tel = dr["tel"].ToString();
                info.uid = int.Parse(dr["uid"].ToString());
                info.username = dr["username"].ToString();
                info.usertype = int.Parse(dr["usertype"].ToString());
                info.visittimes = int.Parse(dr["visittimes"].ToString());
            }

            // Returns null for an unknown uid, or a Member with every mapped column filled.
            return info;
        }

        /// <summary>
        /// 按用户名获取实体对象
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public static Member GetMemberByUsername(string username)
        {
            // The username is passed as a parameter, so any text in it stays a value and cannot
            // alter the query.
            string sql = "select * from hf_members where username=@username";
            SqlParameter[] parms = {
                    Database.MakeInParam("@username", SqlDbType.VarChar, 50, username)
            };

            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql, parms).Tables[0];

            Member info = null;
            // Only the first matching row is used if several members share a username.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];

                info = new Member();
                info.avatar = dr["avatar"].ToString();
                info.companyaddress = dr["companyaddress"].ToString();
                info.companyname = dr["companyname"].ToString();
                info.companytel = dr["companytel"].ToString();
                info.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                info.email = dr["email"].ToString();
                info.ischecked = bool.Parse(dr["ischecked"].ToString());
                info.lastvisit = DateTime.Parse(dr["lastvisit"].ToString());
                info.password = dr["password"].ToString();
                info.realname = dr["realname"].ToString();
                info.tel = dr["tel"].ToString();
                info.uid = int.Parse(dr["uid"].ToString());
                info.username = dr["username"].ToString();
                info.usertype = int.Parse(dr["usertype"].ToString());
                info.visittimes = int.Parse(dr["visittimes"].ToString());
            }

            // Returns null when no member has this username, in the same way as GetMemberByUid.
            return info;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <returns></returns>
        public static List<Member> GetListByPaging(string whereSql, int pageIndex, int pageSize, ref int totalcount)
        {
            // totalcount is reset first, so a caller sees 0 if anything throws before @Counts is
            // read back.
            totalcount = 0;

            List<Member> list = new List<Member>();
            Member info = null;

            // The using block closes this connection even when reading or mapping a row throws.
            using (SqlConnection conn = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
            {
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "proc_listPage";

                // The paging procedure takes the table, columns, sort field and filter as separate
                // strings; whereSql goes into @strCondition as is, so it must be a valid condition
                // for hf_members.
                cmd.Parameters.Add("@tblName", SqlDbType.NVarChar).Value = "hf_members";
                // Every column is requested because the mapping loop below reads every Member
                // column by name; a narrower column list would make the indexer throw.
                cmd.Parameters.Add("@fldName", SqlDbType.NVarChar).Value = "*";
                cmd.Parameters.Add("@pageSize", SqlDbType.Int).Value = pageSize;
                // pageIndex goes to the procedure unchanged, so whether page numbers start at 0 or
                // 1 is decided by proc_listPage.
                cmd.Parameters.Add("@page", SqlDbType.Int).Value = pageIndex;

                // The procedure fills @pageCount and @Counts as output parameters; only @Counts is
                // read back, as the total row count across all pages.
                SqlParameter outputPageCount = new SqlParameter("@pageCount", SqlDbType.Int);
                outputPageCount.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(outputPageCount);

                SqlParameter outputCounts = new SqlParameter("@Counts", SqlDbType.Int);
                outputCounts.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(outputCounts);

                cmd.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = "uid";
                // Sort is 1 on uid, so the procedure orders each page by uid in that direction
                // rather than in insertion order.
                cmd.Parameters.Add("@Sort", SqlDbType.Bit).Value = 1;
                cmd.Parameters.Add("@strCondition", SqlDbType.NVarChar).Value = whereSql;
                cmd.Parameters.Add("@ID", SqlDbType.NVarChar).Value = "uid";
                cmd.Parameters.Add("@Dist", SqlDbType.Bit).Value = 0;

                conn.Open();
                // Rows are read in the reader's order, so list order is the order the procedure
                // returns.
                SqlDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    info = new Member();
                    info.avatar = dr["avatar"].ToString();
                    info.companyaddress = dr["companyaddress"].ToString();
                    info.companyname = dr["companyname"].ToString();
                    info.companytel = dr["companytel"].ToString();
                    // A NULL or unparsable value here throws out of the loop, so the whole call
                    // fails and no partial list is returned.
                    info.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                    info.email = dr["email"].ToString();
                    info.ischecked = bool.Parse(dr["ischecked"].ToString());
                    info.lastvisit = DateTime.Parse(dr["lastvisit"].ToString());
                    info.password = dr["password"].ToString();
                    info.realname = dr["realname"].ToString();
                    info.tel = dr["tel"].ToString();
                    info.uid = int.Parse(dr["uid"].ToString());
                    info.username = dr["username"].ToString();
                    info.usertype = int.Parse(dr["usertype"].ToString());
                    info.visittimes = int.Parse(dr["visittimes"].ToString());

                    // A new Member is created per row before being added, so each list entry is a
                    // separate object.
                    list.Add(info);
                }

                // Output parameters are only filled once the reader is closed, so the reader must
                // close before @Counts is read.
                dr.Close();
                // The connection is closed here explicitly, and the using block disposes it again
                // on exit.
                conn.Close();

                // If the procedure leaves @Counts null, Convert.ToInt32 gives 0.
                totalcount = Convert.ToInt32(cmd.Parameters["@Counts"].Value);
            }
            // When the page has no rows the list is empty, while totalcount still reflects all
            // matching rows across every page.
            return list;
        }

        #endregion
    }
}
