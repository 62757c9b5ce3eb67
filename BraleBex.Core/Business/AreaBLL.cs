/*
 * Returns the area list as a DataTable, kept in the shared cache under a fixed key and loaded from
 * AreaFactory only when the cache has nothing under it.
 */
using System.Data;

using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Core.Business  
{
    /// <summary>
    /// 栏目业务类
    /// </summary> 
    public class AreaBLL
    {
        #region 列表操作

        /// <summary>
        /// 清除列表缓存的键
        /// </summary>
        public static string listcachekey = "area_list_all";

        /// <summary>
        /// 获取所有列表
        /// </summary>
        public static DataTable GetAll()
        {
            object obj = CacheHelper.GetObject(listcachekey);

            if (obj != null)
                return (DataTable)obj;

            DataTable ds = AreaFactory.GetAll();
            // Caching the table before returning it lets later calls skip the factory until that
            // key is removed.
            CacheHelper.AddObject(listcachekey, ds);
            return ds;
        }
        #endregion
    }
}
