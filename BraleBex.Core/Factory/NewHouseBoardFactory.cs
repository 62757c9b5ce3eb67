/*
 * Maps hf_newhouseboards posts, each attached to a house by hid, to and from NewHouseBoard
 * objects. Insert and update bind every field as a typed parameter, while delete and the reads put
 * the integer bid or hid into the SQL. The single read returns null when nothing matches, and the
 * list read returns posts newest bid first. Both reads parse each column from its string form, so
 * the row-to-object mapping appears twice and must be kept in step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using BraleBex.Core.Model;
using System.Data;

namespace BraleBex.Core.Factory
{
    public class NewHouseBoardFactory
    {
        public static void AddNewHouseBoard(NewHouseBoard info)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO [hf_newhouseboards] ( \r\n");
            strSql.Append("                            [content] ,\r\n");
            strSql.Append("                            [nickname] ,\r\n");
            strSql.Append("                            [ip] ,\r\n");
            strSql.Append("                            [datecreated] ,\r\n");
            strSql.Append("                            [reply] ,\r\n");
            strSql.Append("                            [ischecked] ,\r\n");
            strSql.Append("                            [tel] ,\r\n");
            strSql.Append("                            [email] ,\r\n");
            // bid is left out of the column list, so its value is never taken from info.
            strSql.Append("                            [hid] ) VALUES (@content,@nickname,@ip,@datecreated,@reply,@ischecked,@tel,@email,@hid)");
            // content and reply are capped at 500 characters; nickname, ip and tel at 50; and
            // email at 60.
            SqlParameter[] parameters = {
					                       Database.MakeInParam("@content",SqlDbType.VarChar,500,info.content),
				                           Database.MakeInParam("@nickname",SqlDbType.VarChar,50,info.nickname),
				                           Database.MakeInParam("@ip",SqlDbType.VarChar,50,info.ip),
				                           Database.MakeInParam("@datecreated",SqlDbType.DateTime,8,info.datecreated),
				                           Database.MakeInParam("@reply",SqlDbType.VarChar,500,info.reply),
				                           Database.MakeInParam("@ischecked",SqlDbType.Bit,1,info.ischecked),
				                           Database.MakeInParam("@tel",SqlDbType.VarChar,50,info.tel),
				                           Database.MakeInParam("@email",SqlDbType.VarChar,60,info.email),
				                           Database.MakeInParam("@hid",SqlDbType.Int,4,info.hid)};

            Database.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

        public static void UpdateNewHouseBoard(NewHouseBoard info)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column except hid and bid is rewritten, including datecreated and ip, and hid
            // cannot be changed here. Fields a caller does not mean to change must therefore hold
            // the values read by GetNewHouseBoardByBid.
            strSql.Append("update [hf_newhouseboards] set \r\n");
            strSql.Append("                            [content] = @content,\r\n");
            strSql.Append("                            [nickname] = @nickname,\r\n");
            strSql.Append("                            [ip] = @ip,\r\n");
            strSql.Append("                            [datecreated] = @datecreated,\r\n");
            strSql.Append("                            [reply] = @reply,\r\n");
            strSql.Append("                            [ischecked] = @ischecked,\r\n");
            strSql.Append("                            [tel] = @tel,\r\n");
            strSql.Append("                            [email] = @email where [bid] = @bid");
            // @hid is not bound because this statement does not use it; @bid selects the row.
            SqlParameter[] parameters = {
					                       Database.MakeInParam("@content",SqlDbType.VarChar,500,info.content),
				                           Database.MakeInParam("@nickname",SqlDbType.VarChar,50,info.nickname),
				                           Database.MakeInParam("@ip",SqlDbType.VarChar,50,info.ip),
				                           Database.MakeInParam("@datecreated",SqlDbType.DateTime,8,info.datecreated),
				                           Database.MakeInParam("@reply",SqlDbType.VarChar,500,info.reply),
				                           Database.MakeInParam("@ischecked",SqlDbType.Bit,1,info.ischecked),
				                           Database.MakeInParam("@tel",SqlDbType.VarChar,50,info.tel),
				                           Database.MakeInParam("@email",SqlDbType.VarChar,60,info.email),
				                           Database.MakeInParam("@bid",SqlDbType.Int,4,info.bid)};

            Database.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

        public static void DeleteByBid(int bid)
        {
            // Only the post with this bid is targeted; other posts for the same house are not
            // touched.
            string strSql = "delete from hf_newhouseboards where bid=" + bid;
            Database.ExecuteNonQuery(CommandType.Text, strSql);
        }

        public static NewHouseBoard GetNewHouseBoardByBid(int bid)
        {
            string strSql = "select * from hf_newhouseboards where bid=" + bid;
            // Stays null when no post has this bid.
            NewHouseBoard info = null;
            DataTable dt = Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                info = new NewHouseBoard();
                info.bid = int.Parse(dr["bid"].ToString());
                info.content = dr["content"].ToString();
                // datecreated goes through ToString and DateTime.Parse, whose default format has
                // no milliseconds, so any fraction of a second is lost.
                info.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                info.email = dr["email"].ToString();
                info.hid = int.Parse(dr["hid"].ToString());
                info.ip = dr["ip"].ToString();
                // The bit value prints as True or False, which bool.Parse accepts; a NULL prints
                // as an empty string and makes it throw.
                info.ischecked = bool.Parse(dr["ischecked"].ToString());
                info.nickname = dr["nickname"].ToString();
                info.reply = dr["reply"].ToString();
                info.tel = dr["tel"].ToString();
            }
            return info;
        }

        public static List<NewHouseBoard> GetAllByHid(int hid)
        {
            // Newest first by bid, so bids 3, 8 and 5 come back as 8, 5, 3. An unknown hid gives
            // an empty list.
            string strSql = "select * from hf_newhouseboards where hid=" + hid + " order by bid desc";
            List<NewHouseBoard> infolist = new List<NewHouseBoard>();
            DataTable dt = Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
            NewHouseBoard info = null;
            foreach (DataRow dr in dt.Rows)
            {
                // A fresh object for each row keeps the list entries independent. The field
                // mapping matches GetNewHouseBoardByBid.
                info = new NewHouseBoard();
                info.bid = int.Parse(dr["bid"].ToString());
                info.content = dr["content"].ToString();
                info.datecreated = DateTime.Parse(dr["datecreated"].ToString());
                info.email = dr["email"].ToString();
                info.hid = int.Parse(dr["hid"].ToString());
                info.ip = dr["ip"].ToString();
                info.ischecked = bool.Parse(dr["ischecked"].ToString());
                info.nickname = dr["nickname"].ToString();
                info.reply = dr["reply"].ToString();
                info.tel = dr["tel"].ToString();
                infolist.Add(info);
            }
            return infolist;
        }
    }
}
