/*
 * Persists new-housing listings in hf_newhouses and maps rows back into NewHouse objects. Inserts
 * and full updates bind every column as a typed parameter through the Database helper, while
 * delete, the view counter and the single lookup splice the integer hid into the SQL text.
 * Single-row reads go through a DataSet; the paged list instead opens its own SqlConnection from
 * SiteConfig and calls the proc_listPage stored procedure, which returns one page of rows and
 * reports a total through an output parameter. Both read paths convert each column with the same
 * ToString-then-Parse mapping, so their column handling must stay in step.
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
    /// 楼盘工厂类
    /// </summary>
    public class NewHouseFactory
    {

        #region 事务指令

        /// <summary>
        /// 添加新楼盘
        /// </summary>
        /// <param name="info">楼盘信息模型</param>
        public static void AddNewHouse(NewHouse info)
        {
            // hid is not in the column list and nothing is read back, so the new listing's id is
            // not returned; views, datecreated and dateupdated are taken from the caller rather
            // than defaulted here.
            string sql = @"INSERT INTO [hf_newhouses] ( 
                            [housename] ,
                            [logo] ,
                            [topad] ,
                            [address] ,
                            [tel] ,
                            [qq] ,
                            [email] ,
                            [minprice] ,
                            [averageprice] ,
                            [resume] ,
                            [model] ,
                            [housevideo] ,
                            [maplnglat] ,
                            [datecreated] ,
                            [dateupdated] ,
                            [views] ,
                            [iscommended],[opentime] ,[housetype] ,[decorate] ,[developer] ,[officehours] , [areaid] , [areaname] , [sellstatus] , [includepic]) VALUES (@housename,@logo,@topad,@address,@tel,@qq,@email,@minprice,@averageprice,@resume,@model,@housevideo,@maplnglat,@datecreated,@dateupdated,@views,@iscommended,@opentime ,@housetype ,@decorate ,@developer ,@officehours , @areaid , @areaname,@sellstatus,@includepic)";

            // Each value is matched to the SQL by its @name, so the order of this array does not
            // have to follow the column order.
            SqlParameter[] parms = {
                                    Database.MakeInParam ("@housename", SqlDbType.VarChar,50,info.housename),
                                     Database.MakeInParam ("@logo", SqlDbType.VarChar,100,info.logo),
                                     Database.MakeInParam ("@topad", SqlDbType.VarChar,100,info.topad),
                                     Database.MakeInParam ("@address", SqlDbType.VarChar,50,info.address),
                                     Database.MakeInParam ("@tel", SqlDbType.VarChar,50,info.tel),
                                     Database.MakeInParam ("@qq", SqlDbType.VarChar,50,info.qq),
                                     Database.MakeInParam ("@email", SqlDbType.VarChar,50,info.email),
                                     Database.MakeInParam ("@minprice", SqlDbType.Int,4,info.minprice),
                                     Database.MakeInParam ("@averageprice", SqlDbType.Int,4,info.averageprice),
                                     Database.MakeInParam ("@resume", SqlDbType.NText,0,info.resume),
                                     Database.MakeInParam ("@model", SqlDbType.VarChar,200,info.model),
                                     Database.MakeInParam ("@housevideo", SqlDbType.VarChar,200,info.housevideo),
                                     Database.MakeInParam ("@maplnglat", SqlDbType.VarChar,50,info.maplnglat),
                                     Database.MakeInParam ("@datecreated", SqlDbType.DateTime,8,info.datecreated),
                                     Database.MakeInParam ("@dateupdated", SqlDbType.DateTime,8,info.dateupdated),
                                     Database.MakeInParam ("@views", SqlDbType.Int,4,info.views),
                                     Database.MakeInParam ("@iscommended", SqlDbType.Bit,1,info.iscommended),

                                     Database.MakeInParam ("@opentime", SqlDbType.VarChar,50,info.opentime),
                                       Database.MakeInParam ("@housetype", SqlDbType.VarChar,50,info.housetype),
                                       Database.MakeInParam ("@decorate", SqlDbType.VarChar,50,info.decorate),
                                        Database.MakeInParam ("@developer", SqlDbType.VarChar,50,info.developer),
                                        Database.MakeInParam ("@officehours", SqlDbType.VarChar,50,info.officehours),
                                        Database.MakeInParam ("@areaid", SqlDbType.Int,4,info.areaid),
                                        Database.MakeInParam ("@areaname", SqlDbType.VarChar,20,info.areaname),
                               Database.MakeInParam ("@sellstatus", SqlDbType.TinyInt,1,info.sellstatus),
                               Database.MakeInParam ("@includepic", SqlDbType.VarChar, 100, info.includepic)
                                     
                               
                                     };
            Database.ExecuteNonQuery(CommandType.Text, sql, parms);


        }

        /// <summary>
        /// 删除一个楼盘
        /// </summary>
        /// <param name="hid">楼盘id</param>
        public static void DeleteNewHouse(int hid)
        {
            // Only the listing row is removed; photo rows in hf_newhousephotos that carry this hid
            // are not touched by this method.
            string sql = "delete from hf_newhouses where hid=" + hid;

            Database.ExecuteNonQuery(CommandType.Text, sql);
        }

        /// <summary>
        /// 更新一个楼盘
        /// </summary>
        /// <param name="info">楼盘模型信息</param>
        public static void UpdateNewHouse(NewHouse info)
        {
            // Every column, including datecreated and views, is overwritten, so the caller should
            // load the current listing (for example with GetNewHouseByHid) and change fields on
            // it; a freshly built NewHouse would reset the view count and creation time.
            string sql = @"update [hf_newhouses] set 
                            [housename] = @housename,
                            [logo] = @logo,
                            [topad] = @topad,
                            [address] = @address,
                            [tel] = @tel,
                            [qq] = @qq,
                            [email] = @email,
                            [minprice] = @minprice,
                            [averageprice] = @averageprice,
                            [resume] = @resume,
                            [model] = @model,
                            [housevideo] = @housevideo,
                            [maplnglat] = @maplnglat,
                            [datecreated] = @datecreated,
                            [dateupdated] = @dateupdated,
                            [iscommended] = @iscommended,
                            opentime=@opentime,housetype=@housetype,decorate=@decorate,
                            developer=@developer,officehours=@officehours,
                            [areaid]=@areaid,[areaname]=@areaname,
                            [sellstatus]=@sellstatus,[views]=@views,[includepic]=@includepic where [hid] = @hid";

            // @hid sits in the middle of the list, which works because SqlClient binds
            // text-command parameters by name, not by position.
            SqlParameter[] parms = {
                                     Database.MakeInParam ("@housename", SqlDbType.VarChar,50,info.housename),
                                     Database.MakeInParam ("@logo", SqlDbType.VarChar,100,info.logo),
                                     Database.MakeInParam ("@topad", SqlDbType.VarChar,100,info.topad),
                                     Database.MakeInParam ("@address", SqlDbType.VarChar,50,info.address),
                                     Database.MakeInParam ("@tel", SqlDbType.VarChar,50,info.tel),
                                     Database.MakeInParam ("@qq", SqlDbType.VarChar,50,info.qq),
                                     Database.MakeInParam ("@email", SqlDbType.VarChar,50,info.email),
                                     Database.MakeInParam ("@minprice", SqlDbType.Int,4,info.minprice),
                                     Database.MakeInParam ("@averageprice", SqlDbType.Int,4,info.averageprice),
                                     Database.MakeInParam ("@resume", SqlDbType.NText,0,info.resume),
                                     Database.MakeInParam ("@model", SqlDbType.VarChar,200,info.model),
                                     Database.MakeInParam ("@housevideo", SqlDbType.VarChar,200,info.housevideo),
                                     Database.MakeInParam ("@maplnglat", SqlDbType.VarChar,50,info.maplnglat),
                                     Database.MakeInParam ("@datecreated", SqlDbType.DateTime,8,info.datecreated),
                                     Database.MakeInParam ("@dateupdated", SqlDbType.DateTime,8,info.dateupdated),

                                     Database.MakeInParam ("@iscommended", SqlDbType.Bit,1,info.iscommended),

                                     Database.MakeInParam ("@hid", SqlDbType.Int,4,info.hid),
                                      Database.MakeInParam ("@opentime", SqlDbType.VarChar,50,info.opentime),
                                       Database.MakeInParam ("@housetype", SqlDbType.VarChar,50,info.housetype),
                                       Database.MakeInParam ("@decorate", SqlDbType.VarChar,50,info.decorate),
                                        Database.MakeInParam ("@developer", SqlDbType.VarChar,50,info.developer),
                                        Database.MakeInParam ("@officehours", SqlDbType.VarChar,50,info.officehours),
                                        Database.MakeInParam ("@areaid", SqlDbType.Int,4,info.areaid),
                                        Database.MakeInParam ("@areaname", SqlDbType.VarChar,20,info.areaname),
                               Database.MakeInParam ("@sellstatus", SqlDbType.TinyInt,1,info.sellstatus),
                               Database.MakeInParam ("@views", SqlDbType.Int,4,info.views),
                               Database.MakeInParam ("@includepic", SqlDbType.VarChar,100,info.includepic)

                                     
                               
                                     };
            Database.ExecuteNonQuery(CommandType.Text, sql, parms);



        }


        /// <summary>
        /// 更新楼盘的浏览次数
        /// </summary>
        /// <param name="hid">楼盘id</param>
        public static void UpdateView(int hid)
        {
            // The increment is done by the database in one statement, so two views arriving
            // together each add one instead of both writing back the same earlier value; an
            // unknown hid updates nothing.
            string sql = "update hf_newhouses set views=views+1 where hid="+hid;
            Database.ExecuteNonQuery(CommandType.Text, sql);
        }
        #endregion

        #region 查询指令

        /// <summary>
        /// 通过楼盘id获取楼盘信息
        /// </summary>
        /// <param name="hid">楼盘id</param>
        public static NewHouse GetNewHouseByHid(int hid)
        {
            string sql = @"select * from hf_newhouses where hid="+hid;
            NewHouse nh = null;
            // Only the first row is used, since hid is expected to match at most one listing.
            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            // A hid with no row returns null.
            if (dt.Rows.Count > 0)
            {
                DataRow dr  = dt.Rows[0];

                nh = new NewHouse();
                nh.address = dr["address"].ToString();
                // Numeric and date columns round-trip through their string form; a NULL in any of
                // them becomes an empty string and the Parse call throws, so these columns must
                // always hold values.
                nh.averageprice = int.Parse(dr["averageprice"].ToString());
                nh.datecreated = DateTime.Parse( dr["datecreated"].ToString());
                nh.dateupdated = DateTime.Parse( dr["dateupdated"].ToString());
                nh.email = dr["email"].ToString();
                nh.hid = int.Parse( dr["hid"].ToString());
                nh.housename = dr["housename"].ToString();
                nh.housevideo = dr["housevideo"].ToString();
                // A bit column comes back as a bool, whose ToString gives "True" or "False", the
                // text bool.Parse accepts.
                nh.iscommended = bool.Parse( dr["iscommended"].ToString());
                nh.logo = dr["logo"].ToString();
                nh.maplnglat =dr["maplnglat"].ToString();
                nh.minprice = int.Parse(dr["minprice"].ToString());
                nh.model = dr["model"].ToString();
                nh.qq = dr["qq"].ToString();
                nh.resume = dr["resume"].ToString();
                nh.tel = dr["tel"].ToString();
                nh.topad = dr["topad"].ToString();
                nh.views = int.Parse(dr["views"].ToString());
                nh.opentime = dr["opentime"].ToString();
                nh.housetype = dr["housetype"].ToString();
                nh.decorate = dr["decorate"].ToString();
                nh.developer = dr["developer"].ToString();
                nh.officehours = dr["officehours"].ToString();
                nh.areaid = int.Parse(dr["areaid"].ToString());
                nh.areaname = dr["areaname"].ToString();
                // sellstatus is stored as TinyInt and widened to int by parsing its text.
                nh.sellstatus = int.Parse(dr["sellstatus"].ToString());
                nh.includepic = dr["includepic"].ToString();
            }
            return nh;
        }

        /// <summary>
        /// 分页获取楼盘信息列表
        /// </summary>
        /// <param name="whereSql">查询条件</param>
        /// <param name="orderby">排序属性</param>
        /// <param name="pageIndex">当前页数</param>
        /// <param name="pageSize">每页显示记录</param>
        /// <param name="totalcount">总记录数</param>
        public static List<NewHouse> GetListByPaging(string whereSql, string orderby, int pageIndex, int pageSize, ref int totalcount)
        {
            // totalcount is reset first, and because it is passed by ref the caller sees 0 if
            // anything below throws before the count is read.
            totalcount = 0;
            List<NewHouse> ls = new List<NewHouse>();
            NewHouse nh = null;
            // This method does not use the Database helper; it opens its own connection, which the
            // using block disposes even if reading throws.
            using (SqlConnection conn = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "proc_listPage";

                // The procedure is generic: table name, column list, sort column, key column and
                // filter are all passed in as values rather than written into the procedure.
                cmd.Parameters.Add("@tblName", SqlDbType.NVarChar).Value = "hf_newhouses";
                cmd.Parameters.Add("@fldName", SqlDbType.NVarChar).Value = "*";

                cmd.Parameters.Add("@pageSize", SqlDbType.Int).Value = pageSize;
                cmd.Parameters.Add("@page", SqlDbType.Int).Value = pageIndex;

                SqlParameter outPageCount = new SqlParameter("@pageCount", SqlDbType.Int);
                outPageCount.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(outPageCount);

                // @Counts is filled by the procedure and becomes totalcount once the reader has
                // been closed.
                SqlParameter outCounts = new SqlParameter("@Counts", SqlDbType.Int);
                outCounts.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(outCounts);

                // An empty orderby falls back to sorting by hid; a null orderby does not equal
                // string.Empty, so it skips this fallback and is passed on as is.
                if (orderby == string.Empty)
                    cmd.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = "hid";
                else
                    cmd.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = orderby;
                // @Sort is fixed at 1 and @Dist at 0 on every call, so callers cannot change these
                // flags.
                cmd.Parameters.Add("@Sort", SqlDbType.Bit).Value = 1;
                // whereSql is forwarded unchanged, so the caller's string alone decides which
                // listings are counted and paged.
                cmd.Parameters.Add("@strCondition", SqlDbType.NVarChar).Value = whereSql;
                // The key column name hid is passed as text, matching the default sort column
                // above.
                cmd.Parameters.Add("@ID", SqlDbType.NVarChar).Value = "hid";
                cmd.Parameters.Add("@Dist", SqlDbType.Bit).Value = 0;

                conn.Open();
                // Each row of the returned page becomes a new NewHouse, mapped field by field
                // exactly as in GetNewHouseByHid.
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    nh = new NewHouse();
                    nh.address = dr["address"].ToString();
                    nh.averageprice = int.Parse(dr["averageprice"].ToString());
                    nh.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                    nh.dateupdated = DateTime.Parse(dr["dateupdated"].ToString());
                    nh.email = dr["email"].ToString();
                    nh.hid = int.Parse(dr["hid"].ToString());
                    nh.housename = dr["housename"].ToString();
                    nh.housevideo = dr["housevideo"].ToString();
                    nh.iscommended = bool.Parse(dr["iscommended"].ToString());
                    nh.logo = dr["logo"].ToString();
                    nh.maplnglat = dr["maplnglat"].ToString();
                    nh.minprice = int.Parse(dr["minprice"].ToString());
                    nh.model = dr["model"].ToString();
                    nh.qq = dr["qq"].ToString();
                    nh.resume = dr["resume"].ToString();
                    nh.tel = dr["tel"].ToString();
                    nh.topad = dr["topad"].ToString();
                    nh.views = int.Parse(dr["views"].ToString());
                    nh.opentime = dr["opentime"].ToString();
                    nh.housetype = dr["housetype"].ToString();
                    nh.decorate = dr["decorate"].ToString();
                    nh.developer = dr["developer"].ToString();
                    nh.officehours = dr["officehours"].ToString();
                    nh.areaid = int.Parse(dr["areaid"].ToString());
                    nh.areaname = dr["areaname"].ToString();
                    nh.sellstatus = int.Parse(dr["sellstatus"].ToString());
                    nh.includepic = dr["includepic"].ToString();
                    ls.Add(nh);
                }
                // SqlClient fills output parameters only after the reader is closed; reading
                // @Counts before this point would not give the procedure's value.
                dr.Close();
                conn.Close();
                // totalcount comes from the procedure rather than from ls.Count, so it does not
                // depend on how many rows this page holds.
                totalcount = Convert.ToInt32(cmd.Parameters["@Counts"].Value);
            }
            return ls;
        }
        #endregion








    }
}
