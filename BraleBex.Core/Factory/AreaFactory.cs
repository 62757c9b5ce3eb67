/*
 * Reads and writes rows of the hf_areas table through static methods that build SQL text and pass
 * it to the shared Database helper. Add and update bind name and orderno as typed parameters,
 * while delete and the single-row lookup append the integer id straight into the SQL. GetAreaById
 * maps the first matching row into an Area, and GetAll returns the raw table sorted for display.
 * No state is kept between calls.
 */
using System.Data;
using System.Data.SqlClient;
using BraleBex.Core.Model;

namespace BraleBex.Core.Factory
{
	/// <summary>
	/// 区域工厂类
	/// </summary>
	 public class AreaFactory
    {

        #region 事务指令

        /// <summary>
        /// 添加区域
        /// </summary>
        /// <param name="info">区域实体信息</param>
        public static void AddArea(Area info)
        {
            // aid is left out of the column list and the method returns nothing, so callers do not
            // learn the new row's id from here.
            string sql = @"INSERT INTO [hf_areas] ([name] ,[orderno] ) VALUES (@name,@orderno)";

            SqlParameter[] parms = {
                                    Database.MakeInParam ("@name", SqlDbType.VarChar,20,info.name),
                                     Database.MakeInParam ("@orderno", SqlDbType.Int,4,info.orderno)

                                     };
            Database.ExecuteNonQuery(CommandType.Text,sql,parms);

        }

        /// <summary>
        /// 删除区域
        /// </summary>
        /// <param name="aid">区域id</param>
        public static void DeleteArea(int aid)
        {
            // The id is an int, so the concatenated text is always a plain number; an id that
            // matches no row simply deletes nothing.
            string sql = "delete from hf_areas where aid=" + aid;

            Database.ExecuteNonQuery(CommandType.Text, sql);
        }

        /// <summary>
        /// 更新区域
        /// </summary>
        /// <param name="info">区域实体信息</param>
        public static void UpdateArea(Area info)
        {
            // Both name and orderno are overwritten on the matching row, so callers must pass a
            // fully populated Area, not only the field they changed.
            string sql = "UPDATE [hf_areas] set [name] = @name,[orderno] = @orderno WHERE [aid] = @aid";

            SqlParameter[] parms = {
                                   Database.MakeInParam("@aid",SqlDbType.Int,20,info.aid),
                                    Database.MakeInParam ("@name", SqlDbType.VarChar,20,info.name),
                                     Database.MakeInParam ("@orderno", SqlDbType.Int,4,info.orderno)

                                     };
            Database.ExecuteNonQuery(CommandType.Text, sql, parms);

        }
        #endregion

        #region 查询指令

        /// <summary>
        /// 根据区域Id获取区域
        /// </summary>
        public static Area GetAreaById(int aid)
        {
            string sql = "select * from hf_areas where [aid] = " + aid;
            Area area = null;
            // Tables[0] is the one result set the single SELECT produces.
            DataTable dt = Database.ExecuteDataset(CommandType.Text, sql).Tables[0];
            // An unknown aid leaves area null, so callers must check the result before use.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];

                area = new Area();
                // Values come back through ToString and int.Parse; a NULL column would turn into
                // an empty string and make int.Parse throw, so aid and orderno must hold numbers.
                area.aid = int.Parse(dr["aid"].ToString());
                area.name = dr["name"].ToString();
                area.orderno = int.Parse( dr["orderno"].ToString());
            }
            return area;

        }

        /// <summary>
        /// 获取所有区域
        /// </summary>
        public static DataTable GetAll()
        {
            // Lower orderno comes first, and ties are broken by higher aid first; for example
            // orderno 1 with aids 3 and 7 lists 7, then 3.
            string sql = "select * from hf_areas order by orderno asc , aid desc";

            return Database.ExecuteDataset(CommandType.Text, sql).Tables[0];

        }
        #endregion
        

		
	}
}
