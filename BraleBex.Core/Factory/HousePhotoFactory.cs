/*
 * Persists house photos in hf_housephotos; each row is tied to a house by hid and identified by
 * its own pid. Photos are added one at a time with typed parameters. They are read back as
 * HousePhoto lists in pid order: either all photos of a house, or a subset chosen by a
 * comma-separated id string. Deletion works on a single photo or on every photo of a house.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BraleBex.Core.Model;
using System.Data.SqlClient;
using System.Data;

namespace BraleBex.Core.Factory
{
    public class HousePhotoFactory
    {
        public static void AddHousePhoto(HousePhoto info)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO [hf_housephotos] ( \r\n");
            strSql.Append("                            [fullpath] ,\r\n");
            strSql.Append("                            [thumbfullpath] ,\r\n");
            strSql.Append("                            [photodesc] ,\r\n");
            strSql.Append("                            [iscover] ,\r\n");
            // pid is left out of the column list. iscover is stored exactly as given, and nothing
            // here changes the flag on the house's other photos.
            strSql.Append("                            [hid] ) VALUES (@fullpath,@thumbfullpath,@photodesc,@iscover,@hid)");
            // Both path columns are sized at 100 characters and photodesc at 50.
            SqlParameter[] parameters = {
					                       Database.MakeInParam("@fullpath",SqlDbType.VarChar,100,info.fullpath),
				                           Database.MakeInParam("@thumbfullpath",SqlDbType.VarChar,100,info.thumbfullpath),
				                           Database.MakeInParam("@photodesc",SqlDbType.VarChar,50,info.photodesc),
				                           Database.MakeInParam("@iscover",SqlDbType.Bit,1,info.iscover),
				                           Database.MakeInParam("@hid",SqlDbType.Int,4,info.hid)};

            Database.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

        public static void DeleteByPid(int pid)
        {
            string strSql = "delete from [hf_housephotos] where pid=" + pid;
            Database.ExecuteNonQuery(CommandType.Text, strSql);
        }

        public static List<HousePhoto> GetHousePhotosByHid(int hid)
        {
            string strSql = "select * from [hf_housephotos] where hid=" + hid + " order by pid asc";
            // info is replaced by a new object on each pass, so each list item is a separate
            // HousePhoto.
            HousePhoto info = null;
            List<HousePhoto> infolist = new List<HousePhoto>();
            DataTable dt = Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
            // An unknown hid yields an empty list, not null.
            foreach (DataRow dr in dt.Rows)
            {
                info = new HousePhoto();
                info.fullpath = dr["fullpath"].ToString();
                info.hid = int.Parse(dr["hid"].ToString());
                info.iscover = bool.Parse(dr["iscover"].ToString());
                info.photodesc = dr["photodesc"].ToString();
                info.pid = int.Parse(dr["pid"].ToString());
                info.thumbfullpath = dr["thumbfullpath"].ToString();
                infolist.Add(info);
            }
            return infolist;
        }

        public static List<HousePhoto> GetHousePhotosByPids(string pids,int hid)
        {
            // Only entries that parse as integers are kept. For example, " 3, x,7," splits into "
            // 3", " x", "7" and "", and yields "3,7".
            List<string> safePids = new List<string>();
            // A null pids string is treated as an empty one.
            foreach (string p in (pids ?? string.Empty).Split(','))
            {
                int id;
                if (int.TryParse(p.Trim(), out id)) safePids.Add(id.ToString());
            }
            // Each kept id is written back with ToString, so "007" is sent as 7. The extra hid
            // condition means a listed pid of another house's photo returns nothing.
            string strSql = "select * from [hf_housephotos] where hid=" + hid + " and pid in (" + string.Join(",", safePids.ToArray()) + ") order by pid asc";
            HousePhoto info = null;
            List<HousePhoto> infolist = new List<HousePhoto>();
            DataTable dt = Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                info = new HousePhoto();
                info.fullpath = dr["fullpath"].ToString();
                info.hid = int.Parse(dr["hid"].ToString());
                info.iscover = bool.Parse(dr["iscover"].ToString());
                info.photodesc = dr["photodesc"].ToString();
                info.pid = int.Parse(dr["pid"].ToString());
                info.thumbfullpath = dr["thumbfullpath"].ToString();
                infolist.Add(info);
            }
            return infolist;
        }


        /// <summary>
        /// Removes every photo row of the house in one statement, without needing their pids.
        /// </summary>
        public static void DeleteByHid(int hid)
        {
            string strSql = "delete from [hf_housephotos] where hid=" + hid;
            Database.ExecuteNonQuery(CommandType.Text, strSql);
        }
    }
}
