/*
 * Stores and loads request listings in hf_requesthouses and maps each row to a RequestHouse.
 * Insert binds fifteen typed parameters and update binds those plus hid. Lookups rebuild the
 * object by parsing the string form of each column. GetListByPaging hands paging to the
 * proc_listPage stored procedure, maps each returned row and then reads the total count from the
 * procedure's output parameter once the reader is closed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BraleBex.Core.Common;
using BraleBex.Core.Model;
namespace BraleBex.Core.Factory
{
    /// <summary>
    /// 求购信息的数据库操作类
    /// </summary>
    public class RequestHouseFactory
    {
        /// <summary>
        /// 添加求购房源
        /// </summary>
        public static void AddRequestHouse(RequestHouse info)
        {
            // hid is not in the column list. The line breaks and spaces inside the SQL are only
            // layout.
            string sql = "INSERT INTO [hf_requesthouses] ( \r\n                            [title] ,\r\n                            [areaid] ,\r\n                            [areaname] ,\r\n                            [classid],\r\n                            [houseclass],\r\n                            [address] ,\r\n                            [rentmoney] ,\r\n                            [sellmoney] ,\r\n                            [datecreated] ,\r\n                            [dateend] ,\r\n                            [detail] ,\r\n                            [linkman] ,\r\n                            [linktel] ,\r\n                            [uid] ,\r\n                            [requesttype] ) VALUES (@title,@areaid,@areaname,@classid,@houseclass,@address,@rentmoney,@sellmoney,@datecreated,@dateend,@detail,@linkman,@linktel,@uid,@requesttype)";
            // sellmoney is built by hand as a Decimal with no size, unlike the other fields, which
            // go through MakeInParam with explicit sizes.
            SqlParameter parm_money = new SqlParameter("@sellmoney", SqlDbType.Decimal);
            parm_money.Value = info.sellmoney;
            // SqlClient binds text-command parameters by name, so the array order need not follow
            // the SQL. @detail uses the Text type with size 0, and the string fields use the
            // VarChar lengths given here.
            SqlParameter[] parms = {
								   Database.MakeInParam("@title", SqlDbType.VarChar, 50,info.title),
								   Database.MakeInParam("@areaid", SqlDbType.Int, 4,info.areaid),
								   Database.MakeInParam("@areaname", SqlDbType.VarChar, 20,info.areaname),
								   Database.MakeInParam("@classid", SqlDbType.Int, 4,info.classid),
								   Database.MakeInParam("@houseclass", SqlDbType.VarChar, 20,info.houseclass),
								   Database.MakeInParam("@address", SqlDbType.VarChar, 50,info.address),
								   Database.MakeInParam("@rentmoney", SqlDbType.Int, 4,info.rentmoney),
								   parm_money,
								   Database.MakeInParam("@datecreated", SqlDbType.DateTime, 8,info.datecreated),
								   Database.MakeInParam("@dateend", SqlDbType.DateTime, 8,info.dateend),
								   Database.MakeInParam("@detail", SqlDbType.Text,0,info.detail),
								   Database.MakeInParam("@linkman", SqlDbType.VarChar, 20,info.linkman),
								   Database.MakeInParam("@linktel", SqlDbType.VarChar, 20,info.linktel),
								   Database.MakeInParam("@uid", SqlDbType.Int, 4,info.uid),
								   Database.MakeInParam("@requesttype", SqlDbType.Int, 4,info.requesttype)
                                   };
            Database.ExecuteNonQuery(CommandType.Text, sql, parms);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="hid"></param>
        public static void DeleteById(int hid)
        {
            // hid is an int, so the concatenation gives text like hid=42. An unknown hid deletes
            // nothing and raises no error.
            string sql = "DELETE FROM [hf_requesthouses] WHERE hid=" + hid;
            Database.ExecuteNonQuery(CommandType.Text, sql);
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="info"></param>
        public static void UpdateRequestHouse(RequestHouse info)
        {
            // Every column is rewritten from info, including datecreated and uid. hid appears only
            // in the WHERE clause and is never changed.
            string sql = "UPDATE [hf_requesthouses] set \r\n                            [title] = @title,\r\n                            [areaid] = @areaid,\r\n                            [areaname] = @areaname ,\r\n                            [classid] = @classid,\r\n                            [houseclass] = @houseclass ,\r\n                            [address] = @address,\r\n                            [rentmoney] = @rentmoney,\r\n                            [sellmoney] = @sellmoney,\r\n                            [datecreated] = @datecreated,\r\n                            [dateend] = @dateend,\r\n                            [detail] = @detail,\r\n                            [linkman] = @linkman,\r\n                            [linktel] = @linktel,\r\n                            [uid] = @uid,\r\n                            [requesttype] = @requesttype WHERE [hid] = @hid";
            SqlParameter parm_money = new SqlParameter("@sellmoney", SqlDbType.Decimal);
            parm_money.Value = info.sellmoney;
            SqlParameter[] parms = {
                                       Database.MakeInParam("@hid", SqlDbType.Int, 4,info.hid),
                                       Database.MakeInParam("@title", SqlDbType.VarChar, 50,info.title),
								   Database.MakeInParam("@areaid", SqlDbType.Int, 4,info.areaid),
								   Database.MakeInParam("@areaname", SqlDbType.VarChar, 20,info.areaname),
								   Database.MakeInParam("@classid", SqlDbType.Int, 4,info.classid),
								   Database.MakeInParam("@houseclass", SqlDbType.VarChar, 20,info.houseclass),
								   Database.MakeInParam("@address", SqlDbType.VarChar, 50,info.address),
								   Database.MakeInParam("@rentmoney", SqlDbType.Int, 4,info.rentmoney),
								   parm_money,
								   Database.MakeInParam("@datecreated", SqlDbType.DateTime, 8,info.datecreated),
								   Database.MakeInParam("@dateend", SqlDbType.DateTime, 8,info.dateend),
								   Database.MakeInParam("@detail", SqlDbType.Text,0,info.detail),
								   Database.MakeInParam("@linkman", SqlDbType.VarChar, 20,info.linkman),
								   Database.MakeInParam("@linktel", SqlDbType.VarChar, 20,info.linktel),
								   Database.MakeInParam("@uid", SqlDbType.Int, 4,info.uid),
								   Database.MakeInParam("@requesttype", SqlDbType.Int, 4,info.requesttype)
                                   };
            Database.ExecuteNonQuery(CommandType.Text, sql, parms);
        }
        /// <summary>
        /// 获取一个对象实体
        /// </summary>
        public static RequestHouse GetRequestHouseById(int hid)
        {
            string sql = "select * from hf_requesthouses where hid=" + hid;
            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            RequestHouse info = null;
            // info stays null when no row has this hid, so callers must check for null.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                info = new RequestHouse();
                info.address = dr["address"].ToString();
                info.areaid = int.Parse(dr["areaid"].ToString());
                info.areaname = dr["areaname"].ToString();
                info.classid = int.Parse(dr["classid"].ToString());
                info.houseclass = (dr["houseclass"].ToString());
                // Dates go through ToString and then DateTime.Parse, so they are read back in the
                // current culture's format. A NULL in any date or int column gives an empty
                // string, and Parse then throws.
                info.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                info.dateend = DateTime.Parse(dr["dateend"].ToString());
                info.detail = (dr["detail"].ToString());
                info.hid = int.Parse(dr["hid"].ToString());
                info.linkman = (dr["linkman"].ToString());
                info.linktel = (dr["linktel"].ToString());
                info.rentmoney = int.Parse(dr["rentmoney"].ToString());
                info.requesttype = int.Parse(dr["requesttype"].ToString());
                // sellmoney is read as a decimal and cast to int, which truncates toward zero:
                // 1234.56 becomes 1234 and -7.9 becomes -7.
                info.sellmoney = (int)decimal.Parse(dr["sellmoney"].ToString());
                info.title = (dr["title"].ToString());
                info.uid = int.Parse(dr["uid"].ToString());
            }
            return info;
        }
        /// <summary>
        /// 获取对象集合分页
        /// </summary>
        /// <returns>列表集合</returns>
        public static List<RequestHouse> GetListByPaging(string whereSql, int pageIndex, int pageSize, ref int totalcount)
        {
            // totalcount is reset first, so it holds 0 if the call throws before the count is
            // read.
            totalcount = 0;
            List<RequestHouse> l = new List<RequestHouse>();
            RequestHouse info = null;
            using (SqlConnection dbConnection = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = dbConnection;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "proc_listPage";

                // Table, column list, sort field and key field are fixed here. Only the page size,
                // page number and whereSql come from the caller, and whereSql is passed to
                // @strCondition unchanged. @Sort is 1 and @Dist is 0 on every call.
                cmd.Parameters.Add("@tblName", SqlDbType.NVarChar).Value = "hf_requesthouses";
                cmd.Parameters.Add("@fldName", SqlDbType.NVarChar).Value = "*";
                cmd.Parameters.Add("@pageSize", SqlDbType.Int).Value = pageSize;
                cmd.Parameters.Add("@page", SqlDbType.Int).Value = pageIndex;
                // @pageCount and @Counts are both output parameters, but only @Counts is read
                // back.
                SqlParameter parm = new SqlParameter("@pageCount", SqlDbType.Int);
                parm.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(parm);
                parm = new SqlParameter("@Counts", SqlDbType.Int);
                parm.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(parm);
                cmd.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = "hid";
                cmd.Parameters.Add("@Sort", SqlDbType.Bit).Value = 1;
                cmd.Parameters.Add("@strCondition", SqlDbType.NVarChar).Value = whereSql;
                cmd.Parameters.Add("@ID", SqlDbType.NVarChar).Value = "hid";
                cmd.Parameters.Add("@Dist", SqlDbType.Bit).Value = 0;
                dbConnection.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                // Each row is mapped the same way GetRequestHouseById maps its single row, with
                // the same decimal-to-int truncation of sellmoney and the same failures on NULL
                // columns.
                while (dr.Read())
                {
                    info = new RequestHouse();
                    info.address = dr["address"].ToString();
                    info.areaid = int.Parse(dr["areaid"].ToString());
                    info.areaname = dr["areaname"].ToString();
                    info.classid = int.Parse(dr["classid"].ToString());
                    info.houseclass = dr["houseclass"].ToString();
                    info.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                    info.dateend = DateTime.Parse(dr["dateend"].ToString());
                    info.detail = dr["detail"].ToString();
                    info.hid = int.Parse(dr["hid"].ToString());
                    info.linkman = dr["linkman"].ToString();
                    info.linktel = dr["linktel"].ToString();
                    info.rentmoney = int.Parse(dr["rentmoney"].ToString());
                    info.requesttype = int.Parse(dr["requesttype"].ToString());
                    info.sellmoney = (int)decimal.Parse(dr["sellmoney"].ToString());
                    info.title = dr["title"].ToString();
                    info.uid = int.Parse(dr["uid"].ToString());
                    l.Add(info);
                }
                // SqlClient fills output parameters only after the data reader is closed, so this
                // Close must come before reading @Counts.
                dr.Close();
                dbConnection.Close();
                // totalcount is the procedure's @Counts value, not the number of items in l, which
                // holds at most one page.
                totalcount = Convert.ToInt32(cmd.Parameters["@Counts"].Value);

            }
            // The list is empty when the requested page has no rows.
            return l;
        }
    }
}
