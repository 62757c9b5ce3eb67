/*
 * Reads and writes hf_houseclass rows (cid, name, orderno) through the Database helper. Add and
 * update send typed parameters, with name as VarChar 20. Delete and single-row lookup write the
 * integer cid directly into the SQL text. GetAll returns the raw DataTable, and GetHouseClassById
 * maps one row to a HouseClass.
 */
using System.Data;
using System.Data.SqlClient;
using BraleBex.Core.Model;

namespace BraleBex.Core.Factory
{
    /// <summary>
    /// 分类数据库相关操作
    /// </summary>
    public class HouseClassFactory
    {
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="info"></param>
        public static void AddHouseClass(HouseClass info)
        {
            // cid is not in the column list, so the insert sends only name and orderno.
            string sql = "INSERT INTO [hf_houseclass] ( [name] ,[orderno] ) VALUES (@name,@orderno)";
            SqlParameter[] parms = {
								   Database.MakeInParam("@name", SqlDbType.VarChar, 20,info.name),
								   Database.MakeInParam("@orderno", SqlDbType.Int, 4,info.orderno)
                                   };
            Database.ExecuteNonQuery(CommandType.Text, sql, parms);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="cid"></param>
        public static void DeleteHouseClass(int cid)
        {
            string sql = "DELETE FROM [hf_houseclass] WHERE cid=" + cid.ToString();
            Database.ExecuteNonQuery(CommandType.Text, sql);
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="info"></param>
        public static void UpdateHouseClass(HouseClass info)
        {
            // cid only picks the row. name and orderno are overwritten, and nothing changes when
            // no row has that cid.
            string sql = "UPDATE [hf_houseclass] set [name] = @name,[orderno] = @orderno WHERE cid=@cid";
            SqlParameter[] parms = {
                                       Database.MakeInParam("@cid", SqlDbType.Int, 4,info.cid),
								   Database.MakeInParam("@name", SqlDbType.VarChar, 20,info.name),
								   Database.MakeInParam("@orderno", SqlDbType.Int, 4,info.orderno)
                                   };
            Database.ExecuteNonQuery(CommandType.Text, sql, parms);
        }
        /// <summary>
        /// 获取一个对象实体
        /// </summary>
        public static HouseClass GetHouseClassById(int cid)
        {
            string sql = "select * from [hf_houseclass] where cid=" + cid;
            // Stays null when no row matches, so callers must check for null.
            HouseClass info = null;
            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                info = new HouseClass();
                // int.Parse on a NULL column's empty string throws, so cid and orderno must hold
                // values.
                info.cid = int.Parse(dr["cid"].ToString());
                info.name = dr["name"].ToString();
                info.orderno = int.Parse(dr["orderno"].ToString());
            }
            return info;
        }
        /// <summary>
        /// 获取一个集合
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAll()
        {
            // Sorted by orderno ascending, with ties broken by higher cid first. Two rows with
            // orderno 1 and cid 5 and 3 come out as 5, then 3.
            string sql = "select * from hf_houseclass order by orderno asc , cid desc";
            return Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
        }
    }
}
