/*
 * Stores and reads photo records for a housing listing in hf_newhousephotos; each row holds a full
 * image path, a thumbnail path, a description, a type code and the owning hid. Adding binds the
 * values as parameters through the Database helper, while delete and the lookups append the
 * integer pid or hid into the SQL text. Get maps one row to a NewHousePhoto or returns null, and
 * GetAllByHid maps every row that belongs to one listing.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BraleBex.Core.Model;


namespace BraleBex.Core.Factory
{
    /// <summary>
    /// 小区户型图工厂类
    /// </summary>
	 public class NewHousePhotoFactory
	{


         #region 添加楼盘户型图

         /// <summary>
         /// 添加楼盘户型图
         /// </summary>
         /// <param name="info">户型图信息实体</param>
         public static void AddNewHousePhoto(NewHousePhoto info)
         {
             // pid is not in the column list and is not returned; hid is what ties the photo to
             // its listing.
             string sql = @"INSERT INTO [hf_newhousephotos] ( 
                            [fullpath] ,
                            [thumbfullpath] ,
                            [photodesc] ,
                            [phototype] ,
                            [hid] ) VALUES (@fullpath,@thumbfullpath,@photodesc,@phototype,@hid)";

             SqlParameter[] parms = {
                                    Database.MakeInParam ("@fullpath", SqlDbType.VarChar,100,info.fullpath),
                                     Database.MakeInParam ("@thumbfullpath", SqlDbType.VarChar,100,info.thumbfullpath),
                                     Database.MakeInParam ("@photodesc", SqlDbType.VarChar,50,info.photodesc),
                                     Database.MakeInParam ("@phototype", SqlDbType.TinyInt,1,info.phototype),
                                     Database.MakeInParam ("@hid", SqlDbType.Int,1,info.hid)
                                     };
             Database.ExecuteNonQuery(CommandType.Text, sql, parms);


         }
         #endregion


         #region 事务指令

         /// <summary>
         /// 删除楼盘户型图
         /// </summary>
         /// <param name="pid">户型图pid</param>
         public static void DeleteNewHousePhoto(int pid)
         {
             // Only the database row is deleted; nothing here touches the image files named by
             // fullpath or thumbfullpath.
             string sql = "delete from hf_newhousephotos where pid=" + pid;

             Database.ExecuteNonQuery(CommandType.Text, sql);
         }
         #endregion

         #region 查询指令

         /// <summary>
         /// 根据户型图pid获取户型图信息
         /// </summary>
         /// <param name="pid">户型图id</param>
         public static NewHousePhoto Get(int pid)
         {
             string sql = "select * from hf_newhousephotos where pid="+pid;
             NewHousePhoto model = null;
             DataTable dt = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];

             // An unknown pid leaves model null, so callers must check the result.
             if (dt.Rows.Count > 0)
             {
                 DataRow dr = dt.Rows[0];

                 model = new NewHousePhoto();

                 model.fullpath = dr["fullpath"].ToString();
                 model.hid = int.Parse(dr["hid"].ToString());
                 model.photodesc = dr["photodesc"].ToString();
                 // phototype is stored as TinyInt and comes back as an int by parsing its text; a
                 // NULL would make int.Parse throw.
                 model.phototype = int.Parse( dr["phototype"].ToString());
                 model.pid = int.Parse(dr["pid"].ToString());
                 model.thumbfullpath = dr["thumbfullpath"].ToString();


             }
             return model;

         }


         /// <summary>
         /// 根据某个楼盘获取这个楼盘下的所有户型图信息
         /// </summary>
         /// <param name="hid">楼盘id</param>
         public static List<NewHousePhoto> GetAllByHid(int hid)
         {
             // There is no ORDER BY, so photos come back in whatever order the database returns
             // them.
             string sql = "select * from hf_newhousephotos where hid = " + hid;
             List<NewHousePhoto> ls = new List<NewHousePhoto>();
             DataTable dt = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
             NewHousePhoto model = null;
             // A listing with no photos yields an empty list, never null.
             foreach (DataRow dr in dt.Rows)
             {
                 model = new NewHousePhoto();

                 model.fullpath = dr["fullpath"].ToString();
                 model.hid = int.Parse(dr["hid"].ToString());
                 model.photodesc = dr["photodesc"].ToString();
                 model.phototype = int.Parse(dr["phototype"].ToString());
                 model.pid = int.Parse(dr["pid"].ToString());
                 model.thumbfullpath = dr["thumbfullpath"].ToString();


                 ls.Add(model);
             }
             return ls;
             
         }
         #endregion

     }
}
