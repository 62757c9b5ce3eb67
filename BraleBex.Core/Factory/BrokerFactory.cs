/*
 * Reads and writes rows of the hf_brokers table through the shared Database helper, mapping each
 * row to and from a Model.Broker. Inserts and updates bind every column as a named parameter. The
 * delete, single-row lookup and counter methods build their SQL around the integer uid. The
 * sellcount and rentalcount columns are recounted from hf_houses rather than supplied by callers,
 * and views is incremented inside SQL. The paged list calls the proc_listPage stored procedure on
 * its own connection from SiteConfig and returns the total row count through a ref argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace BraleBex.Core.Factory
{
    /// <summary>
    /// 经纪人工厂
    /// </summary>
    public class BrokerFactory
    {
        #region 添加，删除及修改
        /// <summary>
        /// Inserts one row with every column taken from info, including uid, the counters and both
        /// dates, so the caller must fill all of them; nothing is defaulted here.
        /// </summary>
        public static void AddBroker(BraleBex.Core.Model.Broker info)
        {
            string sql = @"INSERT INTO [hf_brokers] ( 
                        [uid] ,
                        [domainchar] ,
                        [brokername] ,
                        [logo] ,
                        [topad] ,
                        [includepic] ,
                        [address] ,
                        [tel] ,
                        [qq] ,
                        [email] ,
                        [announcement] ,
                        [jobinfo] ,
                        [resume] ,
                        [sellcount] ,
                        [rentalcount] ,
                        [views] ,
                        [datecreated] ,
                        [dateupdated] ,
                        [ischecked] ,
                        [perioddate] ) VALUES (@uid,@domainchar,@brokername,@logo,@topad,@includepic,@address,@tel,@qq,@email,@announcement,@jobinfo,@resume,@sellcount,@rentalcount,@views,@datecreated,@dateupdated,@ischecked,@perioddate)";
            // Placeholders are matched by name, so this array does not need to follow the column
            // order. jobinfo and resume go as NText with size 0, while the other strings carry a
            // fixed length.
            SqlParameter[] sp = new SqlParameter[] {
                Database.MakeInParam("@uid", SqlDbType.Int,4,info.uid),
                Database.MakeInParam("@domainchar", SqlDbType.VarChar, 20,info.domainchar),
                Database.MakeInParam("@brokername", SqlDbType.VarChar, 50,info.brokername),
                Database.MakeInParam("@logo", SqlDbType.VarChar, 100,info.logo),
                Database.MakeInParam("@topad", SqlDbType.VarChar, 100,info.topad),
                Database.MakeInParam("@includepic", SqlDbType.VarChar, 100,info.includepic),
                Database.MakeInParam("@address", SqlDbType.VarChar, 50,info.address),
                Database.MakeInParam("@tel", SqlDbType.VarChar, 20,info.tel),
                Database.MakeInParam("@qq", SqlDbType.VarChar, 20,info.qq),
                Database.MakeInParam("@email", SqlDbType.VarChar, 100,info.email),
                Database.MakeInParam("@announcement", SqlDbType.VarChar, 500,info.announcement),
                Database.MakeInParam("@jobinfo", SqlDbType.NText,0,info.jobinfo),
                Database.MakeInParam("@resume", SqlDbType.NText,0,info.resume),
                Database.MakeInParam("@sellcount", SqlDbType.Int,4,info.sellcount),
                Database.MakeInParam("@rentalcount", SqlDbType.Int,4,info.rentalcount),
                Database.MakeInParam("@views", SqlDbType.Int,4,info.views),
                Database.MakeInParam("@datecreated", SqlDbType.DateTime,8,info.datecreated),
                Database.MakeInParam("@dateupdated", SqlDbType.DateTime,8,info.dateupdated),
                Database.MakeInParam("@ischecked", SqlDbType.Bit,1,info.ischecked),
                Database.MakeInParam("@perioddate", SqlDbType.DateTime,8,info.perioddate)};

            Database.ExecuteNonQuery(CommandType.Text, sql, sp);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void DeleteBroker(int uid)
        {
            // Removes the row with this uid. A uid that has no row simply deletes nothing, and the
            // result is not checked here.
            string sql = "delete hf_brokers where uid=" + uid;
            Database.ExecuteNonQuery(CommandType.Text, sql);
        }

        /// <summary>
        /// Overwrites every column except uid with the values in info, including datecreated and
        /// the counters. Any field left unset on a partly filled Broker is written back as its
        /// default, so load the row with GetBrokerByUid first and change only what is needed.
        /// </summary>
        public static void UpdateBroker(BraleBex.Core.Model.Broker info)
        {
            string sql = @"update [hf_brokers] set 
                            [domainchar] = @domainchar,
                            [brokername] = @brokername,
                            [logo] = @logo,
                            [topad] = @topad,
                            [includepic] = @includepic,
                            [address] = @address,
                            [tel] = @tel,
                            [qq] = @qq,
                            [email] = @email,
                            [announcement] = @announcement,
                            [jobinfo] = @jobinfo,
                            [resume] = @resume,
                            [sellcount] = @sellcount,
                            [rentalcount] = @rentalcount,
                            [views] = @views,
                            [datecreated] = @datecreated,
                            [dateupdated] = @dateupdated,
                            [ischecked] = @ischecked,
                            [perioddate] = @perioddate where [uid] = @uid";
            // @uid is used only in the WHERE clause and is never assigned, so this method cannot
            // change a broker's key.
            SqlParameter[] sp = new SqlParameter[] {
                Database.MakeInParam("@uid", SqlDbType.Int,4,info.uid),
                Database.MakeInParam("@domainchar", SqlDbType.VarChar, 20,info.domainchar),
                Database.MakeInParam("@brokername", SqlDbType.VarChar, 50,info.brokername),
                Database.MakeInParam("@logo", SqlDbType.VarChar, 100,info.logo),
                Database.MakeInParam("@topad", SqlDbType.VarChar, 100,info.topad),
                Database.MakeInParam("@includepic", SqlDbType.VarChar, 100,info.includepic),
                Database.MakeInParam("@address", SqlDbType.VarChar, 50,info.address),
                Database.MakeInParam("@tel", SqlDbType.VarChar, 20,info.tel),
                Database.MakeInParam("@qq", SqlDbType.VarChar, 20,info.qq),
                Database.MakeInParam("@email", SqlDbType.VarChar, 100,info.email),
                Database.MakeInParam("@announcement", SqlDbType.VarChar, 500,info.announcement),
                Database.MakeInParam("@jobinfo", SqlDbType.NText,0,info.jobinfo),
                Database.MakeInParam("@resume", SqlDbType.NText,0,info.resume),
                Database.MakeInParam("@sellcount", SqlDbType.Int,4,info.sellcount),
                Database.MakeInParam("@rentalcount", SqlDbType.Int,4,info.rentalcount),
                Database.MakeInParam("@views", SqlDbType.Int,4,info.views),
                Database.MakeInParam("@datecreated", SqlDbType.DateTime,8,info.datecreated),
                Database.MakeInParam("@dateupdated", SqlDbType.DateTime,8,info.dateupdated),
                Database.MakeInParam("@ischecked", SqlDbType.Bit,1,info.ischecked),
                Database.MakeInParam("@perioddate", SqlDbType.DateTime,8,info.perioddate)};

            Database.ExecuteNonQuery(CommandType.Text, sql, sp);
        }

        #endregion

        #region 公共方法
        /// <summary>
        /// 根据uid获取实体对象
        /// </summary>
        /// <returns>实体对象</returns>
        public static BraleBex.Core.Model.Broker GetBrokerByUid(int uid)
        {
            // Returns null when no row matches; otherwise only the first row is mapped.
            string sql = "select * from hf_brokers where uid=" + uid;
            Model.Broker reval = null;
            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                DataRow myrow = dt.Rows[0];
                reval = new Model.Broker();
                reval.address = myrow["address"].ToString();
                reval.announcement = myrow["announcement"].ToString();
                reval.brokername = myrow["brokername"].ToString();
                // Non-text columns are read by converting to text and parsing back. A NULL becomes
                // an empty string, which makes Parse throw FormatException, so these columns must
                // hold values. The date round trip uses the current culture on both sides.
                reval.datecreated = DateTime.Parse(myrow["datecreated"].ToString());
                reval.dateupdated = DateTime.Parse(myrow["dateupdated"].ToString());
                reval.domainchar = myrow["domainchar"].ToString();
                reval.email = myrow["email"].ToString();
                reval.includepic = myrow["includepic"].ToString();
                // A bit column's ToString gives "True" or "False", which bool.Parse accepts.
                reval.ischecked = bool.Parse(myrow["ischecked"].ToString());
                reval.jobinfo = myrow["jobinfo"].ToString();
                reval.logo = myrow["logo"].ToString();
                reval.perioddate = DateTime.Parse(myrow["perioddate"].ToString());
                reval.qq = myrow["qq"].ToString();
                reval.rentalcount = int.Parse(myrow["rentalcount"].ToString());
                reval.resume = myrow["resume"].ToString();
                reval.sellcount = int.Parse(myrow["sellcount"].ToString());
                reval.tel = myrow["tel"].ToString();
                reval.topad = myrow["topad"].ToString();
                reval.uid = int.Parse(myrow["uid"].ToString());
                reval.views = int.Parse(myrow["views"].ToString());
            }
            return reval;
        }

        /// <summary>
        /// 根据域名获取经纪人对应是uid值
        /// </summary>
        public static int GetUidByDomainchar(string domainchar)
        {
            // The domain text is passed as a parameter rather than spliced into the SQL.
            string sql = "select uid from [hf_brokers] where domainchar=@domainchar";
            SqlParameter[] sp = new SqlParameter[] { Database.MakeInParam("@domainchar", SqlDbType.VarChar, 20, domainchar) };
            object obj = Database.ExecuteScalar(CommandType.Text, sql, sp);
            // A null result is reported as 0, so callers must treat 0 as "not found", and a broker
            // whose uid is 0 cannot be told apart from no match.
            if (obj != null)
                return Convert.ToInt32(obj);
            else
                return 0;
        }
        #endregion

        #region 统计
        /// <summary>
        /// 设置浏览次数
        /// </summary>
        public static void UpdateViews(int uid)
        {
            // The increment runs inside the UPDATE, so concurrent views each add one without a
            // read-modify-write in C#; for example, 41 becomes 42.
            string sql = "update [hf_brokers] set views=views+1 where uid=" + uid;
            Database.ExecuteNonQuery(CommandType.Text, sql);
        }

        /// <summary>
        /// 更新在售房源统计数
        /// </summary>
        public static void UpdateSellCount(int uid)
        {
            // Recounts hf_houses rows for this uid with sourcetype 2 and stores that total, so
            // repeated calls give the same value. It must be called after houses are added or
            // removed to stay current. For example, three matching rows set sellcount to 3
            // whatever it held before. {0} fills both the subquery and the outer WHERE.
            string sql = string.Format("update [hf_brokers] set sellcount=(select count(*) from [hf_houses] where uid={0} and sourcetype=2)  where uid={0}", uid.ToString());
            Database.ExecuteNonQuery(CommandType.Text, sql);
        }

        /// <summary>
        /// 更新在租房源统计数
        /// </summary>
        public static void UpdateRentalCount(int uid)
        {
            // Same recount as UpdateSellCount, but for sourcetype 1, written into rentalcount.
            string sql = string.Format("update [hf_brokers] set rentalcount=(select count(*) from [hf_houses] where uid={0} and sourcetype=1)  where uid={0}", uid.ToString());
            Database.ExecuteNonQuery(CommandType.Text, sql);
        }
        #endregion

        #region 队列管理
        /// <summary>
        /// 更新刷新时间
        /// </summary>
        public static void UpdateDateUpdated(int uid)
        {
            // getdate() takes the database server's clock, so dateupdated follows server time even
            // when the web server's clock differs.
            string sql = "update [hf_brokers] set dateupdated=getdate() where uid=" + uid;
            Database.ExecuteNonQuery(CommandType.Text, sql);
        }
        #endregion

        #region 获取列表
        /// <summary>
        /// 分页获取经纪人列表
        /// </summary>
        /// <param name="whereSql">where条件语句</param>
        /// <param name="orderby">排序(字段+空格+desc/asc)</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="pageSize">每页容量</param>
        /// <param name="totalcount">总记录数</param>
        public static List<Model.Broker> GetListByPaging(string whereSql, string orderby, int pageIndex, int pageSize, ref int totalcount)
        {
            // Reset before any database work, so the caller's variable already holds 0 until
            // @Counts is read at the end.
            totalcount = 0;
            List<Model.Broker> listBroker = new List<Model.Broker>();
            Model.Broker myinfo = null;
            // Opens its own SqlConnection from SiteConfig instead of going through the Database
            // helper. The using block disposes it even if reading throws.
            using (SqlConnection myConn = new SqlConnection(BraleBex.Core.Common.SiteConfig.Instance().DBConnectionstring))
            {
                SqlCommand myComm = new SqlCommand();
                myComm.Connection = myConn;
                myComm.CommandType = CommandType.StoredProcedure;
                myComm.CommandText = "proc_listPage";
                // Table, column list, page size and page index are passed to the procedure as
                // given. whereSql becomes @strCondition and uid is named as the @ID column.
                myComm.Parameters.Add("@tblName", SqlDbType.NVarChar).Value = "hf_brokers";
                myComm.Parameters.Add("@fldName", SqlDbType.NVarChar).Value = "*";
                myComm.Parameters.Add("@pageSize", SqlDbType.Int).Value = pageSize;
                myComm.Parameters.Add("@page", SqlDbType.Int).Value = pageIndex;
                // Two output parameters are declared, but only @Counts is read back, into
                // totalcount.
                SqlParameter spCount = new SqlParameter("@pageCount", SqlDbType.Int);
                spCount.Direction = ParameterDirection.Output;
                myComm.Parameters.Add(spCount);
                spCount = new SqlParameter("@Counts", SqlDbType.Int);
                spCount.Direction = ParameterDirection.Output;
                myComm.Parameters.Add(spCount);
                // Only string.Empty selects the default sort column datecreated; any other value,
                // null included, is passed on unchanged as @fldSort.
                if (orderby == string.Empty) myComm.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = "datecreated";
                else myComm.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = orderby;
                // @Sort and @Dist are fixed for every call, so callers control the order only
                // through orderby.
                myComm.Parameters.Add("@Sort", SqlDbType.Bit).Value = 1;
                myComm.Parameters.Add("@strCondition", SqlDbType.NVarChar).Value = whereSql;
                myComm.Parameters.Add("@ID", SqlDbType.NVarChar).Value = "uid";
                myComm.Parameters.Add("@Dist", SqlDbType.Bit).Value = 0;
                myConn.Open();
                SqlDataReader dr = myComm.ExecuteReader();
                // Each result row becomes a new Broker under the same parsing rules as
                // GetBrokerByUid, so a NULL in a numeric, date or bit column throws.
                while (dr.Read())
                {
                    #region Reader
                    myinfo = new BraleBex.Core.Model.Broker();
                    myinfo.uid = int.Parse(dr["uid"].ToString());
                    myinfo.domainchar = dr["domainchar"].ToString();
                    myinfo.brokername = dr["brokername"].ToString();
                    myinfo.logo = dr["logo"].ToString();
                    myinfo.topad = dr["topad"].ToString();
                    myinfo.includepic = dr["includepic"].ToString();
                    myinfo.address = dr["address"].ToString();
                    myinfo.tel = dr["tel"].ToString();
                    myinfo.qq = dr["qq"].ToString();
                    myinfo.email = dr["email"].ToString();
                    myinfo.announcement = dr["announcement"].ToString();
                    myinfo.jobinfo = dr["jobinfo"].ToString();
                    myinfo.resume = dr["resume"].ToString();
                    myinfo.sellcount = int.Parse(dr["sellcount"].ToString());
                    myinfo.rentalcount = int.Parse(dr["rentalcount"].ToString());
                    myinfo.views = int.Parse(dr["views"].ToString());
                    myinfo.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                    myinfo.dateupdated = DateTime.Parse(dr["dateupdated"].ToString());
                    myinfo.ischecked = bool.Parse(dr["ischecked"].ToString());
                    myinfo.perioddate = DateTime.Parse(dr["perioddate"].ToString());
                    listBroker.Add(myinfo);
                    #endregion
                }
                // The reader must be closed before @Counts is read, because SqlClient fills output
                // parameters only after the reader has been closed.
                dr.Close();
                myConn.Close();
                // This is the total matching row count across all pages, not the size of this
                // page: 45 matching rows at pageSize 10 gives totalcount 45 while the list holds
                // at most 10.
                totalcount = Convert.ToInt32(myComm.Parameters["@Counts"].Value);
            }
            return listBroker;
        }
        #endregion
    }
}
