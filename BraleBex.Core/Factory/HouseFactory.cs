/*
 * Stores house listings in the hf_houses table and maps its rows to House objects. Inserting opens
 * its own connection so it can read the generated hid back from an output parameter, while
 * updates, deletes and the single-row read go through the Database helper. The two paging methods
 * call the proc_listPage stored procedure with the same table, column list and key column. They
 * differ only in whether the sort column and direction are fixed or chosen by the caller, and both
 * report the total match count through a ref argument. Every read copies the same set of columns
 * into a House, so a new column has to be added to each mapping block and to both write
 * statements.
 */
namespace BraleBex.Core.Factory
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI.WebControls;
    using BraleBex.Core.Common;
    using BraleBex.Core.Model;

    public class HouseFactory
    {
        public static int AddHouse(House info)
        {
            string SqlText = "INSERT INTO [hf_houses] ( \r\n                            [areaid] ,\r\n                            [areaname] ,\r\n                            [internalno] ,\r\n                            [zone] ,\r\n                            [address] ,\r\n                            [classid] ,\r\n                            [houseclass] ,\r\n                            [totalfloor] ,\r\n                            [floorno] ,\r\n                            [roomcount] ,\r\n                            [hallcount] ,\r\n                            [toiletcount] ,\r\n                            [buildingarea] ,\r\n                            [decorate] ,\r\n                            [furnishings] ,\r\n                            [rentmoney] ,\r\n                            [sellmoney] ,\r\n                            [title] ,\r\n                            [detail] ,\r\n                            [datecreated] ,\r\n                            [dateupdated] ,\r\n                            [linkman] ,\r\n                            [linktel] ,\r\n                            [views] ,\r\n                            [sourcetype] ,\r\n                            [uid],[isagent],[orientation],[iscommend],[maplnglat],[isphoto],[coverphoto],[videourl]) VALUES (@areaid,@areaname,@internalno,@zone,@address,@classid,@houseclass,@totalfloor,@floorno,@roomcount,@hallcount,@toiletcount,@buildingarea,@decorate,@furnishings,@rentmoney,@sellmoney,@title,@detail,@datecreated,@dateupdated,@linkman,@linktel,@views,@sourcetype,@uid,@isagent,@orientation,@iscommend,@maplnglat,@isphoto,@coverphoto,@videourl);select @outputhid=@@identity";
            // sellmoney is the one decimal value, so it gets its own Decimal parameter, built
            // directly and not through MakeInParam with a size like the other columns.
            SqlParameter ParaSellMoney = new SqlParameter("@sellmoney", SqlDbType.Decimal);
            ParaSellMoney.Value = info.sellmoney;
            // SqlClient binds text-command parameters by name, so this array only has to supply
            // one entry per placeholder, not follow the column order. The last entry is the output
            // that receives the new id.
            SqlParameter[] sqlParameter = new SqlParameter[] { Database.MakeInParam("@areaid", SqlDbType.Int, 4, info.areaid), Database.MakeInParam("@areaname", SqlDbType.VarChar, 20, info.areaname), Database.MakeInParam("@internalno", SqlDbType.VarChar, 100, info.internalno), Database.MakeInParam("@zone", SqlDbType.VarChar, 50, info.zone), Database.MakeInParam("@address", SqlDbType.VarChar, 50, info.address), Database.MakeInParam("@classid", SqlDbType.Int, 4, info.classid), Database.MakeInParam("@houseclass", SqlDbType.VarChar, 20, info.houseclass), Database.MakeInParam("@totalfloor", SqlDbType.Int, 4, info.totalfloor), Database.MakeInParam("@floorno", SqlDbType.Int, 4, info.floorno), Database.MakeInParam("@roomcount", SqlDbType.Int, 4, info.roomcount), Database.MakeInParam("@hallcount", SqlDbType.Int, 4, info.hallcount), Database.MakeInParam("@toiletcount", SqlDbType.Int, 4, info.toiletcount), Database.MakeInParam("@buildingarea", SqlDbType.Int, 4, info.buildingarea), Database.MakeInParam("@decorate", SqlDbType.VarChar, 20, info.decorate), Database.MakeInParam("@furnishings", SqlDbType.VarChar, 300, info.furnishings), Database.MakeInParam("@rentmoney", SqlDbType.Int, 4, info.rentmoney), ParaSellMoney, Database.MakeInParam("@title", SqlDbType.VarChar, 50, info.title), Database.MakeInParam("@detail", SqlDbType.NText, 0, info.detail), Database.MakeInParam("@datecreated", SqlDbType.DateTime, 8, info.datecreated), Database.MakeInParam("@dateupdated", SqlDbType.DateTime, 8, info.dateupdated), Database.MakeInParam("@linkman", SqlDbType.VarChar, 20, info.linkman), Database.MakeInParam("@linktel", SqlDbType.VarChar, 20, info.linktel), Database.MakeInParam("@views", SqlDbType.Int, 4, info.views), Database.MakeInParam("@sourcetype", SqlDbType.Int, 4, info.sourcetype), Database.MakeInParam("@uid", SqlDbType.Int, 4, info.uid), Database.MakeInParam("@isagent", SqlDbType.Bit, 1, info.isagent), Database.MakeInParam("@orientation", SqlDbType.VarChar, 10, info.orientation), Database.MakeInParam("@iscommend", SqlDbType.Bit, 1, info.iscommend), Database.MakeInParam("@maplnglat", SqlDbType.VarChar, 50, info.maplnglat), Database.MakeInParam("@isphoto", SqlDbType.Bit, 1, info.isphoto), Database.MakeInParam("@coverphoto", SqlDbType.VarChar, 100, info.coverphoto), Database.MakeInParam("@videourl", SqlDbType.VarChar, 300, info.videourl), Database.MakeOutParam("@outputhid", SqlDbType.Int, 4) };
            int hid = 0;
            // The command runs on a connection created here, so the output parameter stays
            // reachable through command.Parameters after execution. The using block disposes the
            // connection even if the insert throws.
            using (SqlConnection connection = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
            {
                SqlCommand command = new SqlCommand(SqlText, connection);
                foreach (SqlParameter parameter in sqlParameter)
                {
                    // Null array entries are skipped rather than added to the command.
                    if (parameter != null)
                    {
                        // An input parameter whose Value is null counts as not supplied and makes
                        // the statement fail, so null strings are sent as DBNull.Value and stored
                        // as NULL. The output parameter is left untouched.
                        if (((parameter.Direction == ParameterDirection.InputOutput) || (parameter.Direction == ParameterDirection.Input)) && (parameter.Value == null))
                        {
                            parameter.Value = DBNull.Value;
                        }
                        command.Parameters.Add(parameter);
                    }
                }
                connection.Open();
                command.ExecuteNonQuery();
                // @outputhid was set by the select that follows the INSERT in the same batch, so
                // it holds the identity that insert produced. The boxed value is turned into a
                // string and parsed into the int returned as hid.
                hid = int.Parse(command.Parameters["@outputhid"].Value.ToString());
                connection.Close();
            }
            return hid;
        }

        /// <summary>
        /// Removes the single listing with this hid. A hid with no row changes nothing.
        /// </summary>
        public static void DeleteHouse(int hid)
        {
            string SqlText = "DELETE FROM [hf_houses] WHERE hid=" + hid;
            Database.ExecuteNonQuery(CommandType.Text, SqlText);
        }

        /// <summary>
        /// Removes every listing owned by this uid. That can be zero, one or many rows in one
        /// statement.
        /// </summary>
        public static void DeleteHouseByUid(int uid)
        {
            string SqlText = "DELETE FROM [hf_houses] WHERE uid=" + uid;
            Database.ExecuteNonQuery(CommandType.Text, SqlText);
        }

        /// <summary>
        /// Rewrites every listed column of the row whose hid equals info.hid, leaving only hid and
        /// dateupdated alone. datecreated is overwritten from info too, so callers must pass the
        /// stored creation date back in to keep it. dateupdated changes only through
        /// UpdateDateTime.
        /// </summary>
        public static void UpdateHouse(House info)
        {
            // The two literals are joined into one statement. The blank lines inside are just
            // whitespace to SQL Server, and the tail supplies the last two assignments (uid,
            // isagent) and the WHERE clause.
            string SqlText = ("UPDATE [hf_houses] set \r\n                            [areaid] = @areaid,\r\n                            [areaname] = @areaname ,\r\n                            [internalno] = @internalno ,\r\n                            [zone] = @zone,\r\n                            [address] = @address,\r\n                            [classid] = @classid,\r\n                            [houseclass] = @houseclass,\r\n                            [totalfloor] = @totalfloor,\r\n                            [floorno] = @floorno,\r\n                            [roomcount] = @roomcount,\r\n                            [hallcount] = @hallcount,\r\n                            [toiletcount] = @toiletcount,\r\n                            [buildingarea] = @buildingarea,\r\n                            [decorate] = @decorate,\r\n                            [furnishings] = @furnishings,\r\n                            [rentmoney] = @rentmoney,\r\n                            [sellmoney] = @sellmoney,\r\n                            [title] = @title,\r\n                            [detail] = @detail,\r\n                            [datecreated] = @datecreated,\r\n                            [linkman] = @linkman,\r\n                            [linktel] = @linktel,\r\n                            [views] = @views,\r\n                            [sourcetype] = @sourcetype,\r\n\r\n                            [orientation] = @orientation ,\r\n                            [iscommend] = @iscommend ,\r\n                            [maplnglat] = @maplnglat ,\r\n                            [isphoto] = @isphoto ,\r\n                            [coverphoto] = @coverphoto ,\r\n                            [videourl] = @videourl ,\r\n\r\n                            ") + "[uid] = @uid , [isagent] = @isagent WHERE [hid] = @hid";
            SqlParameter ParaSellMoney = new SqlParameter("@sellmoney", SqlDbType.Decimal);
            ParaSellMoney.Value = info.sellmoney;
            // The order here differs from the SET list. That makes no difference because
            // parameters bind by name, but each @name in the text needs exactly one entry, @hid
            // included.
            SqlParameter[] Params =  {

            Database.MakeInParam("@hid", SqlDbType.Int, 4, info.hid),

            Database.MakeInParam("@internalno", SqlDbType.VarChar, 100, info.internalno),

            Database.MakeInParam("@areaid", SqlDbType.Int, 4, info.areaid),

            Database.MakeInParam("@areaname", SqlDbType.VarChar, 20, info.areaname),

            Database.MakeInParam("@zone", SqlDbType.VarChar, 50, info.zone),

            Database.MakeInParam("@address", SqlDbType.VarChar, 50, info.address),

            Database.MakeInParam("@classid", SqlDbType.Int, 4, info.classid),

            Database.MakeInParam("@houseclass", SqlDbType.VarChar, 20, info.houseclass),

            Database.MakeInParam("@totalfloor", SqlDbType.Int, 4, info.totalfloor),

            Database.MakeInParam("@floorno", SqlDbType.Int, 4, info.floorno),

            Database.MakeInParam("@roomcount", SqlDbType.Int, 4, info.roomcount),

            Database.MakeInParam("@hallcount", SqlDbType.Int, 4, info.hallcount),

            Database.MakeInParam("@toiletcount", SqlDbType.Int, 4, info.toiletcount),

            Database.MakeInParam("@buildingarea", SqlDbType.Int, 4, info.buildingarea),

            Database.MakeInParam("@decorate", SqlDbType.VarChar, 20, info.decorate),

            Database.MakeInParam("@furnishings", SqlDbType.VarChar, 300, info.furnishings),

            Database.MakeInParam("@rentmoney", SqlDbType.Int, 4, info.rentmoney),

            ParaSellMoney,

            Database.MakeInParam("@title", SqlDbType.VarChar, 50, info.title),

            Database.MakeInParam("@detail", SqlDbType.NText, 0, info.detail),

            Database.MakeInParam("@datecreated", SqlDbType.DateTime, 8, info.datecreated),

            Database.MakeInParam("@linkman", SqlDbType.VarChar, 20, info.linkman),

            Database.MakeInParam("@linktel", SqlDbType.VarChar, 20, info.linktel),

            Database.MakeInParam("@views", SqlDbType.Int, 4, info.views),

            Database.MakeInParam("@sourcetype", SqlDbType.Int, 4, info.sourcetype),

            Database.MakeInParam("@uid", SqlDbType.Int, 4, info.uid), 

                                      Database.MakeInParam("@isagent", SqlDbType.Bit, 1, info.isagent),
                                      Database.MakeInParam("@orientation", SqlDbType.VarChar, 10, info.orientation),

                                      Database.MakeInParam("@iscommend", SqlDbType.Bit, 1, info.iscommend),
                                      Database.MakeInParam("@maplnglat", SqlDbType.VarChar, 50, info.maplnglat),
                                      Database.MakeInParam("@isphoto", SqlDbType.Bit, 1, info.isphoto),
                                      Database.MakeInParam("@coverphoto", SqlDbType.VarChar, 100, info.coverphoto),
                                      Database.MakeInParam("@videourl", SqlDbType.VarChar, 300, info.videourl)
            };
            Database.ExecuteNonQuery(CommandType.Text, SqlText, Params);
        }

        /// <summary>
        /// Sets dateupdated to the web server's local clock, not the database clock. Because the
        /// default paging overload sorts by dateupdated descending, this moves the listing toward
        /// the first page.
        /// </summary>
        public static void UpdateDateTime(int hid)
        {
            string SqlText = "update [hf_houses] set dateupdated=@dateupdated where hid=" + hid;
            SqlParameter[] parms =  {

            Database.MakeInParam("@dateupdated", SqlDbType.DateTime, 8, DateTime.Now)};
            Database.ExecuteNonQuery(CommandType.Text, SqlText, parms);
        }

        /// <summary>
        /// Loads one listing through a DataSet rather than a reader, so there is no reader left to
        /// close. It returns null when no row has this hid. Numeric, date and bit columns are
        /// parsed from strings, so each of them must hold a value in the row; a NULL becomes an
        /// empty string and the parse throws a FormatException.
        /// </summary>
        public static House GetHouseByHid(int hid)
        {
            string SqlText = "select * from hf_houses where hid=" + hid;
            DataTable dtResult = Database.ExecuteDataset(CommandType.Text, SqlText).Tables[0];
            House model = null;
            if (dtResult.Rows.Count > 0)
            {
                DataRow dr = dtResult.Rows[0];
                model = new House();
                model.address = dr["address"].ToString();
                model.internalno = dr["internalno"].ToString();

                model.areaid = int.Parse(dr["areaid"].ToString());

                model.areaname = dr["areaname"].ToString();
                model.buildingarea = int.Parse(dr["buildingarea"].ToString());
                model.classid = int.Parse(dr["classid"].ToString());
                model.houseclass = dr["houseclass"].ToString();
                // DateTime.ToString and DateTime.Parse both use the current culture, so the round
                // trip gives back the same date and time to the second. For example, 10:15:30.750
                // comes back as 10:15:30, because the default format drops fractions of a second.
                model.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                model.dateupdated = DateTime.Parse(dr["dateupdated"].ToString());
                model.decorate = dr["decorate"].ToString();
                model.detail = dr["detail"].ToString();
                model.floorno = int.Parse(dr["floorno"].ToString());
                model.furnishings = dr["furnishings"].ToString();
                model.hallcount = int.Parse(dr["hallcount"].ToString());
                model.hid = int.Parse(dr["hid"].ToString());
                model.linkman = dr["linkman"].ToString();
                model.linktel = dr["linktel"].ToString();
                model.rentmoney = int.Parse(dr["rentmoney"].ToString());
                model.roomcount = int.Parse(dr["roomcount"].ToString());
                // decimal.ToString and decimal.Parse share the current culture, so the decimal
                // separator produced is the one accepted. For example, 1250.50 round-trips
                // unchanged.
                model.sellmoney = decimal.Parse(dr["sellmoney"].ToString());
                model.sourcetype = int.Parse(dr["sourcetype"].ToString());
                model.title = dr["title"].ToString();
                model.toiletcount = int.Parse(dr["toiletcount"].ToString());
                model.totalfloor = int.Parse(dr["totalfloor"].ToString());
                model.uid = int.Parse(dr["uid"].ToString());
                model.views = int.Parse(dr["views"].ToString());
                model.zone = dr["zone"].ToString();
                // Bit columns come back as bool, whose string form is True or False, and
                // bool.Parse accepts exactly those.
                model.isagent = bool.Parse(dr["isagent"].ToString());
                model.orientation = dr["orientation"].ToString();
                model.iscommend = bool.Parse(dr["iscommend"].ToString());
                model.maplnglat = dr["maplnglat"].ToString();
                model.isphoto = bool.Parse(dr["isphoto"].ToString());
                model.coverphoto = dr["coverphoto"].ToString();
                model.videourl = dr["videourl"].ToString();
            }
            return model;
        }

        /// <summary>
        /// The increment happens inside the UPDATE rather than being read, changed and written
        /// back, so each call adds exactly one to the stored count.
        /// </summary>
        public static void UpdateViews(int hid)
        {
            string SqlText = "update hf_houses set views=views+1 where hid=" + hid.ToString();
            Database.ExecuteNonQuery(CommandType.Text, SqlText);
        }

        /// <summary>
        /// The flag goes into the SQL text as the literal 1 or 0, the bit values for true and
        /// false.
        /// </summary>
        public static void UpdateCommend(int hid, bool iscommend)
        {
            string SqlText = "update hf_houses set iscommend=" + (iscommend ? "1" : "0") + " where hid=" + hid.ToString();
            Database.ExecuteNonQuery(CommandType.Text, SqlText);
        }

        /// <summary>
        /// Sets the cover image and keeps isphoto in step with it. A null, empty or whitespace-only
        /// coverphoto stores isphoto false, so "  " gives false, while "a.jpg" gives true.
        /// </summary>
        public static void UpdateCoverPhoto(int hid, string coverphoto)
        {
            bool isphoto = !string.IsNullOrWhiteSpace(coverphoto);
            string SqlText = "update hf_houses set coverphoto=@coverphoto , isphoto=@isphoto where hid=@hid";
            SqlParameter[] Params =  {

            Database.MakeInParam("@hid", SqlDbType.Int, 4, hid), 

            Database.MakeInParam("@coverphoto", SqlDbType.VarChar, 100, coverphoto),Database.MakeInParam("@isphoto", SqlDbType.Bit, 1, isphoto)};
            Database.ExecuteNonQuery(CommandType.Text, SqlText, Params);
        }

        public static List<House> GetListByPaging(string whereSql, int pageIndex, int pageSize, ref int totalcount)
        {
            // totalcount is reset before anything else, so the caller's variable already holds 0
            // if opening the connection or running the procedure throws.
            totalcount = 0;
            List<House> mlist = new List<House>();
            House model = null;
            using (SqlConnection conn = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.CommandText = "proc_listPage";
                // The procedure receives the table, the column list, the sort column and the key
                // column as names in parameters, together with the page number and page size, and
                // builds the paged query from them.
                myCommand.Parameters.Add("@tblName", SqlDbType.NVarChar).Value = "hf_houses";
                myCommand.Parameters.Add("@fldName", SqlDbType.NVarChar).Value = "*";
                myCommand.Parameters.Add("@pageSize", SqlDbType.Int).Value = pageSize;
                myCommand.Parameters.Add("@page", SqlDbType.Int).Value = pageIndex;
                // @pageCount and @Counts are declared as outputs, so the procedure can fill them
                // when it finishes.
                SqlParameter pa1 = new SqlParameter("@pageCount", SqlDbType.Int);
                pa1.Direction = ParameterDirection.Output;
                myCommand.Parameters.Add(pa1);
                SqlParameter pa2 = new SqlParameter("@Counts", SqlDbType.Int);
                pa2.Direction = ParameterDirection.Output;
                myCommand.Parameters.Add(pa2);
                myCommand.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = "dateupdated";
                // 1 is the value the other overload sends for isdesc true, so this default order
                // is dateupdated descending.
                myCommand.Parameters.Add("@Sort", SqlDbType.Bit).Value = 1;
                myCommand.Parameters.Add("@strCondition", SqlDbType.NVarChar).Value = whereSql;
                myCommand.Parameters.Add("@ID", SqlDbType.NVarChar).Value = "hid";
                myCommand.Parameters.Add("@Dist", SqlDbType.Bit).Value = 0;
                conn.Open();
                SqlDataReader sdr = myCommand.ExecuteReader();
                // Each row becomes a new House. The mapping is the same as in GetHouseByHid, so
                // the same columns must be non-null for the parses to succeed.
                while (sdr.Read())
                {
                    model = new House();
                    model.address = sdr["address"].ToString();
                    model.internalno = sdr["internalno"].ToString();
                    model.areaid = int.Parse(sdr["areaid"].ToString());
                    model.areaname = sdr["areaname"].ToString();
                    model.buildingarea = int.Parse(sdr["buildingarea"].ToString());
                    model.classid = int.Parse(sdr["classid"].ToString());
                    model.houseclass = sdr["houseclass"].ToString();
                    model.datecreated = DateTime.Parse(sdr["datecreated"].ToString());
                    model.dateupdated = DateTime.Parse(sdr["dateupdated"].ToString());
                    model.decorate = sdr["decorate"].ToString();
                    model.detail = sdr["detail"].ToString();
                    model.floorno = int.Parse(sdr["floorno"].ToString());
                    model.furnishings = sdr["furnishings"].ToString();
                    model.hallcount = int.Parse(sdr["hallcount"].ToString());
                    model.hid = int.Parse(sdr["hid"].ToString());
                    model.linkman = sdr["linkman"].ToString();
                    model.linktel = sdr["linktel"].ToString();
                    model.rentmoney = int.Parse(sdr["rentmoney"].ToString());
                    model.roomcount = int.Parse(sdr["roomcount"].ToString());
                    model.sellmoney = decimal.Parse(sdr["sellmoney"].ToString());
                    model.sourcetype = int.Parse(sdr["sourcetype"].ToString());
                    model.title = sdr["title"].ToString();
                    model.toiletcount = int.Parse(sdr["toiletcount"].ToString());
                    model.totalfloor = int.Parse(sdr["totalfloor"].ToString());
                    model.uid = int.Parse(sdr["uid"].ToString());
                    model.views = int.Parse(sdr["views"].ToString());
                    model.zone = sdr["zone"].ToString();
                    model.isagent = bool.Parse(sdr["isagent"].ToString());
                    model.orientation = sdr["orientation"].ToString();
                    model.iscommend = bool.Parse(sdr["iscommend"].ToString());
                    model.maplnglat = sdr["maplnglat"].ToString();
                    model.isphoto = bool.Parse(sdr["isphoto"].ToString());
                    model.coverphoto = sdr["coverphoto"].ToString();
                    model.videourl = sdr["videourl"].ToString();

                    mlist.Add(model);
                }
                // Output parameters are filled only once the reader is closed, so @Counts can be
                // read only after sdr.Close.
                sdr.Close();
                conn.Close();
                // Convert.ToInt32 unboxes the int output. If the procedure leaves @Counts as NULL,
                // the value is DBNull and the conversion throws rather than giving 0.
                totalcount = Convert.ToInt32(myCommand.Parameters["@Counts"].Value);
            }
            return mlist;
        }

        public static List<House> GetListByPaging(string whereSql, int pageIndex, int pageSize, string orderby, bool isdesc, ref int totalcount)
        {
            totalcount = 0;
            List<House> mlist = new List<House>();
            House model = null;
            using (SqlConnection conn = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.StoredProcedure;
                myCommand.CommandText = "proc_listPage";
                myCommand.Parameters.Add("@tblName", SqlDbType.NVarChar).Value = "hf_houses";
                myCommand.Parameters.Add("@fldName", SqlDbType.NVarChar).Value = "*";
                myCommand.Parameters.Add("@pageSize", SqlDbType.Int).Value = pageSize;
                myCommand.Parameters.Add("@page", SqlDbType.Int).Value = pageIndex;
                SqlParameter pa1 = new SqlParameter("@pageCount", SqlDbType.Int);
                pa1.Direction = ParameterDirection.Output;
                myCommand.Parameters.Add(pa1);
                SqlParameter pa2 = new SqlParameter("@Counts", SqlDbType.Int);
                pa2.Direction = ParameterDirection.Output;
                myCommand.Parameters.Add(pa2);
                myCommand.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = orderby;
                // The bool is turned into the bit value the procedure expects: true gives 1 and
                // false gives 0.
                myCommand.Parameters.Add("@Sort", SqlDbType.Bit).Value = isdesc ? 1 : 0;
                myCommand.Parameters.Add("@strCondition", SqlDbType.NVarChar).Value = whereSql;
                myCommand.Parameters.Add("@ID", SqlDbType.NVarChar).Value = "hid";
                myCommand.Parameters.Add("@Dist", SqlDbType.Bit).Value = 0;
                conn.Open();
                SqlDataReader sdr = myCommand.ExecuteReader();
                while (sdr.Read())
                {
                    // This mapping repeats the other overload's line by line. A column added to
                    // House must be added here, in the other paging overload and in GetHouseByHid.
                    model = new House();
                    model.address = sdr["address"].ToString();
                    model.internalno = sdr["internalno"].ToString();
                    model.areaid = int.Parse(sdr["areaid"].ToString());
                    model.areaname = sdr["areaname"].ToString();
                    model.buildingarea = int.Parse(sdr["buildingarea"].ToString());
                    model.classid = int.Parse(sdr["classid"].ToString());
                    model.houseclass = sdr["houseclass"].ToString();
                    model.datecreated = DateTime.Parse(sdr["datecreated"].ToString());
                    model.dateupdated = DateTime.Parse(sdr["dateupdated"].ToString());
                    model.decorate = sdr["decorate"].ToString();
                    model.detail = sdr["detail"].ToString();
                    model.floorno = int.Parse(sdr["floorno"].ToString());
                    model.furnishings = sdr["furnishings"].ToString();
                    model.hallcount = int.Parse(sdr["hallcount"].ToString());
                    model.hid = int.Parse(sdr["hid"].ToString());
                    model.linkman = sdr["linkman"].ToString();
                    model.linktel = sdr["linktel"].ToString();
                    model.rentmoney = int.Parse(sdr["rentmoney"].ToString());
                    model.roomcount = int.Parse(sdr["roomcount"].ToString());
                    model.sellmoney = decimal.Parse(sdr["sellmoney"].ToString());
                    model.sourcetype = int.Parse(sdr["sourcetype"].ToString());
                    model.title = sdr["title"].ToString();
                    model.toiletcount = int.Parse(sdr["toiletcount"].ToString());
                    model.totalfloor = int.Parse(sdr["totalfloor"].ToString());
                    model.uid = int.Parse(sdr["uid"].ToString());
                    model.views = int.Parse(sdr["views"].ToString());
                    model.zone = sdr["zone"].ToString();
                    model.isagent = bool.Parse(sdr["isagent"].ToString());
                    model.orientation = sdr["orientation"].ToString();
                    model.iscommend = bool.Parse(sdr["iscommend"].ToString());
                    model.maplnglat = sdr["maplnglat"].ToString();
                    model.isphoto = bool.Parse(sdr["isphoto"].ToString());
                    model.coverphoto = sdr["coverphoto"].ToString();
                    model.videourl = sdr["videourl"].ToString();

                    mlist.Add(model);
                }
                sdr.Close();
                conn.Close();
                // As in the other overload, @Counts is read only after the reader is closed, which
                // is when its value has been filled in.
                totalcount = Convert.ToInt32(myCommand.Parameters["@Counts"].Value);
            }
            return mlist;
        }
    }
}
