/*
 * Maps Agent objects to and from rows of the hf_agents table, keyed by uid, through the Database
 * helper. AddAgent and UpdateAgent write every column through typed parameters, while the
 * single-value updates and lookups build their SQL by putting the integer uid into the text.
 * GetAgentByUid and GetListByPaging convert each row with the same column-by-column parsing, so a
 * new column must be added to both readers and both writers. The count updates recompute sellcount
 * and rentalcount from hf_houses, and GetListByPaging hands paging and sorting to the
 * proc_listPage stored procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using BraleBex.Core.Model;
using BraleBex.Core.Factory;
using BraleBex.Core.Common;

namespace BraleBex.Core.Factory
{
    public class AgentFactory
    {
        /// <summary>
        /// Inserts one agent, including its uid, so the caller supplies the key rather than the
        /// database generating it. The lengths passed to MakeInParam are 20 for realname, tel, qq
        /// and areaname, 50 for companyname, and 100 for msn, email and signature.
        /// </summary>
        public static void AddAgent(Agent info)
        {
			string strSql = "INSERT INTO [hf_agents] ( \r\n                            [uid] ,\r\n                            [realname] ,\r\n                            [companyname] ,\r\n                            [tel] ,\r\n                            [qq] ,\r\n                            [msn] ,\r\n                            [email] ,\r\n                            [signature] ,\r\n                            [sellcount] ,\r\n                            [rentalcount] ,\r\n                            [areaid] ,\r\n                            [areaname] ,\r\n                            [dateupdated] ,\r\n                            [datecreated] ,\r\n                            [score] ,\r\n                            [views] ,\r\n                            [ischecked] ,\r\n                            [isauthenticated] ) VALUES (@uid,@realname,@companyname,@tel,@qq,@msn,@email,@signature,@sellcount,@rentalcount,@areaid,@areaname,@dateupdated,@datecreated,@score,@views,@ischecked,@isauthenticated)";
			SqlParameter[] parameters = {
					Database.MakeInParam("@uid", SqlDbType.Int, 4, info.uid),
					Database.MakeInParam("@realname", SqlDbType.VarChar, 20, info.realname),
					Database.MakeInParam("@companyname", SqlDbType.VarChar, 50, info.companyname),
					Database.MakeInParam("@tel", SqlDbType.VarChar, 20, info.tel),
					Database.MakeInParam("@qq", SqlDbType.VarChar, 20, info.qq),
					Database.MakeInParam("@msn", SqlDbType.VarChar, 100, info.msn),
					Database.MakeInParam("@email", SqlDbType.VarChar, 100, info.email),
					Database.MakeInParam("@signature", SqlDbType.VarChar, 100, info.signature),
					Database.MakeInParam("@sellcount", SqlDbType.Int, 4, info.sellcount),
					Database.MakeInParam("@rentalcount", SqlDbType.Int, 4, info.rentalcount),
					Database.MakeInParam("@areaid", SqlDbType.Int, 4, info.areaid),
					Database.MakeInParam("@areaname", SqlDbType.VarChar, 20, info.areaname),
					Database.MakeInParam("@dateupdated", SqlDbType.DateTime, 8, info.dateupdated),
					Database.MakeInParam("@datecreated", SqlDbType.DateTime, 8, info.datecreated),
					Database.MakeInParam("@score", SqlDbType.Int, 4, info.score),
					Database.MakeInParam("@views", SqlDbType.Int, 4, info.views),
					Database.MakeInParam("@ischecked", SqlDbType.Bit, 1, info.ischecked),
					Database.MakeInParam("@isauthenticated", SqlDbType.Bit, 1, info.isauthenticated)};
            Database.ExecuteNonQuery(CommandType.Text, strSql, parameters);
        }

        /// <summary>
        /// Overwrites every column except uid, including datecreated, score and views. Pass a fully
        /// loaded Agent, such as one from GetAgentByUid with edits applied, or those columns take
        /// whatever the object holds. A uid with no row changes nothing.
        /// </summary>
        public static void UpdateAgent(Agent info)
        {
			string strSql = "UPDATE [hf_agents] set\r\n                            [realname] = @realname,\r\n                            [companyname] = @companyname,\r\n                            [tel] = @tel,\r\n                            [qq] = @qq,\r\n                            [msn] = @msn,\r\n                            [email] = @email,\r\n                            [signature] = @signature,\r\n                            [sellcount] = @sellcount,\r\n                            [rentalcount] = @rentalcount,\r\n                            [areaid] = @areaid,\r\n                            [areaname] = @areaname,\r\n                            [dateupdated] = @dateupdated,\r\n                            [datecreated] = @datecreated,\r\n                            [score] = @score,\r\n                            [views] = @views,\r\n                            [ischecked] = @ischecked,\r\n                            [isauthenticated] = @isauthenticated WHERE [uid] = @uid";
			SqlParameter[] parameters = {
					Database.MakeInParam("@uid", SqlDbType.Int, 4, info.uid),
					Database.MakeInParam("@realname", SqlDbType.VarChar, 20, info.realname),
					Database.MakeInParam("@companyname", SqlDbType.VarChar, 50, info.companyname),
					Database.MakeInParam("@tel", SqlDbType.VarChar, 20, info.tel),
					Database.MakeInParam("@qq", SqlDbType.VarChar, 20, info.qq),
					Database.MakeInParam("@msn", SqlDbType.VarChar, 100, info.msn),
					Database.MakeInParam("@email", SqlDbType.VarChar, 100, info.email),
					Database.MakeInParam("@signature", SqlDbType.VarChar, 100, info.signature),
					Database.MakeInParam("@sellcount", SqlDbType.Int, 4, info.sellcount),
					Database.MakeInParam("@rentalcount", SqlDbType.Int, 4, info.rentalcount),
					Database.MakeInParam("@areaid", SqlDbType.Int, 4, info.areaid),
					Database.MakeInParam("@areaname", SqlDbType.VarChar, 20, info.areaname),
					Database.MakeInParam("@dateupdated", SqlDbType.DateTime, 8, info.dateupdated),
					Database.MakeInParam("@datecreated", SqlDbType.DateTime, 8, info.datecreated),
					Database.MakeInParam("@score", SqlDbType.Int, 4, info.score),
					Database.MakeInParam("@views", SqlDbType.Int, 4, info.views),
					Database.MakeInParam("@ischecked", SqlDbType.Bit, 1, info.ischecked),
					Database.MakeInParam("@isauthenticated", SqlDbType.Bit, 1, info.isauthenticated)};
            Database.ExecuteNonQuery(CommandType.Text, strSql, parameters);
        }

        /// <summary>
        /// Returns null when no row has this uid; otherwise returns the first row converted field
        /// by field.
        /// </summary>
        public static Agent GetAgentByUid(int uid)
        {
			string strSql = "select * from [hf_agents] where uid="+ uid.ToString();
            Agent info = null;
            DataSet ds = Database.ExecuteDataset(CommandType.Text, strSql);
            DataTable dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                info = new Agent();
                // Every value goes through ToString and then a Parse call. A NULL string column
                // becomes an empty string, while a NULL in a numeric, date or bit column gives an
                // empty string that makes int.Parse, DateTime.Parse or bool.Parse throw
                // FormatException.
                info.uid = int.Parse(dr["uid"].ToString());
                info.realname = dr["realname"].ToString();
                info.companyname = dr["companyname"].ToString();
                info.tel = dr["tel"].ToString();
                info.qq = dr["qq"].ToString();
                info.msn = dr["msn"].ToString();
                info.email = dr["email"].ToString();
                info.signature = dr["signature"].ToString();
                info.sellcount = int.Parse(dr["sellcount"].ToString());
                info.rentalcount = int.Parse(dr["rentalcount"].ToString());
                info.areaid = int.Parse(dr["areaid"].ToString());
                info.areaname = dr["areaname"].ToString();
                // The date round-trips through the current culture's text format before it is
                // parsed.
                info.dateupdated = DateTime.Parse(dr["dateupdated"].ToString());
                info.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                info.score = int.Parse(dr["score"].ToString());
                info.views = int.Parse(dr["views"].ToString());
                // A bit column reads back as True or False, which bool.Parse accepts.
                info.ischecked = bool.Parse(dr["ischecked"].ToString());
                info.isauthenticated = bool.Parse(dr["isauthenticated"].ToString());
            }
            return info;
        }

        public static void DeleteAgent(int uid)
        {
			// Removes the agent row only; this statement does not touch hf_houses rows with the
			// same uid.
			string strSql = "delete [hf_agents] where uid="+ uid.ToString();
            Database.ExecuteNonQuery(CommandType.Text, strSql);
        }

		public static void UpdateViews(int uid)
		{
			// Incrementing inside the UPDATE lets the database add one per call, so two concurrent
			// views both count instead of one overwriting the other.
			string strSql = "update [hf_agents] set views=views+1 where uid="+ uid.ToString();
			Database.ExecuteNonQuery(CommandType.Text, strSql);
		}

		public static void UpdateSellCount(int uid)
		{
            // Recounts instead of incrementing, so the value stays right after listings are added,
            // removed or change type. Only sourcetype 2 is counted here: an agent with three such
            // hf_houses rows gets sellcount 3. The uid fills both {0} slots.
            string strSql = string.Format("update [hf_agents] set sellcount=(select count(*) from [hf_houses] where uid={0} and sourcetype=2)  where uid={0}",uid.ToString());
			Database.ExecuteNonQuery(CommandType.Text, strSql);
		}

		public static void UpdateRentalCount(int uid)
		{
            // Same recount as UpdateSellCount, but over hf_houses rows with sourcetype 1.
            string strSql = string.Format("update [hf_agents] set rentalcount=(select count(*) from [hf_houses] where uid={0} and sourcetype=1)  where uid={0}", uid.ToString());
            Database.ExecuteNonQuery(CommandType.Text, strSql);
		}

        //刷新经纪人
		public static void UpdateDateUpdated(int uid)
		{
			// getdate() stamps the time from the database server's clock, not the web server's.
			string strSql = "update [hf_agents] set dateupdated=getdate() where uid="+ uid.ToString();
			Database.ExecuteNonQuery(CommandType.Text, strSql);
		}

        //更新积分
        public static void UpdateScore(int uid, int score)
        {
            // Adds to the stored score rather than replacing it, and a negative argument
            // subtracts. For example, a stored score of 10 and an argument of -3 give "score +
            // -3", leaving 7.
            string strSql = "update [hf_agents] set score=score + "+ score + " where uid="+ uid;
            Database.ExecuteNonQuery(CommandType.Text, strSql);
        }

        /// <summary>
        /// 获得数据列表 分页
        /// </summary> 
        public static List<Agent> GetListByPaging(string whereSql, string orderby, int pageIndex, int pageSize, ref int totalcount)
        {
            // Reset before the query so the caller's ref variable never keeps an earlier count if
            // the call throws.
            totalcount = 0;
            List<Agent> objList = new List<Agent>();
            Agent info = null;

            using (SqlConnection conn = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.CommandText = "proc_listPage";
                // @tblName and @fldName choose the table and the columns. "*" returns every column
                // that the row mapping below reads.
                myCommand.Parameters.Add("@tblName", SqlDbType.NVarChar).Value = "hf_agents";
                myCommand.Parameters.Add("@fldName", SqlDbType.NVarChar).Value = "*";
                myCommand.Parameters.Add("@pageSize", SqlDbType.Int).Value = pageSize;
                // pageIndex is passed straight to @page; proc_listPage decides whether pages are
                // numbered from 0 or 1.
                myCommand.Parameters.Add("@page", SqlDbType.Int).Value = pageIndex;
                SqlParameter parameterPageCount = new SqlParameter("@pageCount", SqlDbType.Int);
                parameterPageCount.Direction = ParameterDirection.Output;
                myCommand.Parameters.Add(parameterPageCount);
                SqlParameter parameterCounts = new SqlParameter("@Counts", SqlDbType.Int);
                parameterCounts.Direction = ParameterDirection.Output;
                myCommand.Parameters.Add(parameterCounts);
                // An empty orderby falls back to sorting on datecreated; any other text is passed
                // through as the sort field.
                if (orderby == string.Empty)
                    myCommand.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = "datecreated";
                else
                    myCommand.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = orderby;
                myCommand.Parameters.Add("@Sort", SqlDbType.Bit).Value = 1;
                // whereSql reaches the procedure unchanged as its condition text, and @ID names
                // uid as the key column.
                myCommand.Parameters.Add("@strCondition", SqlDbType.NVarChar).Value = whereSql;
                myCommand.Parameters.Add("@ID", SqlDbType.NVarChar).Value = "uid";
                myCommand.Parameters.Add("@Dist", SqlDbType.Bit).Value = 0;

                conn.Open();
                // Rows are mapped with the same parsing as GetAgentByUid, so NULL numeric, date or
                // bit columns throw here too.
                SqlDataReader dr = myCommand.ExecuteReader();
                while (dr.Read())
                {
                    info = new Agent();
                    info.uid = int.Parse(dr["uid"].ToString());
                    info.realname = dr["realname"].ToString();
                    info.companyname = dr["companyname"].ToString();
                    info.tel = dr["tel"].ToString();
                    info.qq = dr["qq"].ToString();
                    info.msn = dr["msn"].ToString();
                    info.email = dr["email"].ToString();
                    info.signature = dr["signature"].ToString();
                    info.sellcount = int.Parse(dr["sellcount"].ToString());
                    info.rentalcount = int.Parse(dr["rentalcount"].ToString());
                    info.areaid = int.Parse(dr["areaid"].ToString());
                    info.areaname = dr["areaname"].ToString();
                    info.dateupdated = DateTime.Parse(dr["dateupdated"].ToString());
                    info.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                    info.score = int.Parse(dr["score"].ToString());
                    info.views = int.Parse(dr["views"].ToString());
                    info.ischecked = bool.Parse(dr["ischecked"].ToString());
                    info.isauthenticated = bool.Parse(dr["isauthenticated"].ToString());
                    objList.Add(info);
                }

                // ADO.NET fills output parameters only after the reader is closed, so @Counts is
                // read into totalcount after this point, not inside the loop.
                dr.Close();
                conn.Close();

                totalcount = Convert.ToInt32(myCommand.Parameters["@Counts"].Value);
            }
            return objList;

        }

    }
}
