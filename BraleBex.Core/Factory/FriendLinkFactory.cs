/*
 * Stores and fetches hf_friendlinks rows, as FriendLink objects or as DataTables. Add and update
 * build their SQL with a StringBuilder and bind each value as a typed parameter, while delete and
 * the single lookup put the integer linkid into the text. The two GetAll overloads share the same
 * ordering: one filters on the ischecked flag and the other returns every link.
 */
using System;
using System.Linq;
using System.Text;
using BraleBex.Core.Model;
using System.Data.SqlClient;
using System.Data;

namespace BraleBex.Core.Factory
{
    public class FriendLinkFactory
    {
       public static void AddFriendLink(FriendLink info)
       {
           StringBuilder strSql = new StringBuilder();
           // The \r\n breaks and padding only lay out the SQL text; the server ignores the
           // whitespace.
           strSql.Append("INSERT INTO [hf_friendlinks] ( \r\n");
           strSql.Append("                            [sitename] ,\r\n");
           strSql.Append("                            [linkurl] ,\r\n");
           strSql.Append("                            [orderno] ,\r\n");
           strSql.Append("                            [ischecked] ,\r\n");
           // linkid is not in the column list, so its value never comes from info.
           strSql.Append("                            [createtime] ) VALUES (@sitename,@linkurl,@orderno,@ischecked,@createtime)");
           // sitename is sized at 50 characters and linkurl at 200; ischecked is sent as a Bit and
           // createtime as a DateTime.
           SqlParameter[] parameters = {
					                       Database.MakeInParam("@sitename",SqlDbType.VarChar,50,info.sitename),
				                           Database.MakeInParam("@linkurl",SqlDbType.VarChar,200,info.linkurl),
				                           Database.MakeInParam("@orderno",SqlDbType.Int,4,info.orderno),
				                           Database.MakeInParam("@ischecked",SqlDbType.Bit,1,info.ischecked),
				                           Database.MakeInParam("@createtime",SqlDbType.DateTime,8,info.createtime)};

           Database.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
       }

       public static void DeleteById(int linkid)
       {
           string strSql = "DELETE FROM [hf_friendlinks] WHERE linkid=" + linkid;
           Database.ExecuteNonQuery(CommandType.Text, strSql);
       }

       public static void UpdateFriendLink(FriendLink info)
       {
           StringBuilder strSql = new StringBuilder();
           strSql.Append("UPDATE [hf_friendlinks] set \r\n");
           strSql.Append("                            [sitename] = @sitename,\r\n");
           strSql.Append("                            [linkurl] = @linkurl,\r\n");
           strSql.Append("                            [orderno] = @orderno,\r\n");
           // createtime is not in the SET list, so an update keeps the stored creation time
           // whatever info.createtime holds.
           strSql.Append("                            [ischecked] = @ischecked WHERE [linkid] = @linkid");
           SqlParameter[] parameters = {
					                       Database.MakeInParam("@sitename",SqlDbType.VarChar,50,info.sitename),
				                           Database.MakeInParam("@linkurl",SqlDbType.VarChar,200,info.linkurl),
				                           Database.MakeInParam("@orderno",SqlDbType.Int,4,info.orderno),
				                           Database.MakeInParam("@ischecked",SqlDbType.Bit,1,info.ischecked),
				                           Database.MakeInParam("@linkid",SqlDbType.Int,4,info.linkid) };

           Database.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
       }

       public static FriendLink GetFriendLinkById(int linkid)
       {
           string strSql = "SELECT * FROM [hf_friendlinks] WHERE linkid=" + linkid;
           // Stays null when no row has this linkid.
           FriendLink info = null;
           DataTable dt = Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
           if (dt.Rows.Count > 0)
           {
               DataRow dr = dt.Rows[0];
               info = new FriendLink();
               info.linkid = int.Parse(dr["linkid"].ToString());
               info.linkurl = dr["linkurl"].ToString();
               info.sitename = dr["sitename"].ToString();
               info.orderno = int.Parse(dr["orderno"].ToString());
               // bool.Parse accepts the True or False text that a bit value prints as.
               // DateTime.Parse reads createtime back from its default string form, which has no
               // milliseconds, so any fraction of a second is dropped.
               info.ischecked = bool.Parse(dr["ischecked"].ToString());
               info.createtime = DateTime.Parse(dr["createtime"].ToString());
           }

           return info;
       }

       /// <summary>
       /// ischecked is an int but is bound as a Bit, so 0 selects unchecked links and 1 selects
       /// checked ones.
       /// </summary>
       public static DataTable GetAll(int ischecked)
       {
           // Sorted by orderno ascending, then by linkid descending. For example, two links with
           // orderno 1 and linkids 4 and 9 list 9 before 4.
           string strSql = "SELECT * FROM [hf_friendlinks] WHERE ischecked=@ischecked ORDER BY orderno asc , linkid desc";
           SqlParameter[] parameters = {
				                           Database.MakeInParam("@ischecked",SqlDbType.Bit,1,ischecked) };

           return Database.ExecuteDataset(CommandType.Text, strSql, parameters).Tables[0];
       }

       public static DataTable GetAll()
       {
           // Same order as the filtered overload, but links are returned whatever their ischecked
           // value.
           string strSql = "SELECT * FROM [hf_friendlinks] ORDER BY orderno asc , linkid desc";
           return Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
       }
    }
}
