/*
 * Reads and writes rows of the hf_articlecategorys table and maps them to and from ArticleCategory
 * objects. Insert and update pass their values as typed SQL parameters, while delete and the
 * single-row lookup put the integer cid straight into the SQL text. Lists come back as raw
 * DataTables sorted by orderno, then cid. Categories form a tree through parentid, which
 * GetListByParentId reads one level at a time.
 */
using BraleBex.Core.Model;
using System.Data.SqlClient;
using System.Data;

namespace BraleBex.Core.Factory
{
    public class ArticleCategoryFactory
    {


        public static void AddArticleCategory(ArticleCategory info)
        {
            // cid is left out of the column list, so its value is never taken from info.
            string strSql = "INSERT INTO [hf_articlecategorys] ( [categoryname] , [shortname] , [parentid] , [orderno]) "
                          + "VALUES (@categoryname ,@shortname, @parentid , @orderno)";
            // The parameter order differs from the SQL text, but SqlClient binds parameters by
            // name, so the order has no effect. Both name columns are declared as VarChar of 20.
            SqlParameter[] parameters = {
					                         Database.MakeInParam("@parentid",SqlDbType.Int,4,info.parentid),
				                             Database.MakeInParam("@orderno",SqlDbType.Int,4,info.orderno),
				                             Database.MakeInParam("@categoryname",SqlDbType.VarChar,20,info.categoryname),
				                             Database.MakeInParam("@shortname",SqlDbType.VarChar,20,info.shortname)};

            Database.ExecuteNonQuery(CommandType.Text, strSql, parameters);
        }





        public static void DeleteArticleCategory(int cid)
        {
            // Only rows matching this cid are targeted; no statement is issued here for rows whose
            // parentid refers to it.
            string strSql = "delete from [hf_articlecategorys] where cid=" + cid;
            Database.ExecuteNonQuery(CommandType.Text, strSql);
        }


        public static void UpdateArticleCategory(ArticleCategory info)
        {
            string strSql = "update [hf_articlecategorys] set "
                          + "categoryname=@categoryname,"
                          + "shortname=@shortname,"
                          + "orderno=@orderno,"
                          + "parentid=@parentid where cid=@cid";
            // @cid in the WHERE clause picks the row, and all four other columns are overwritten
            // from info, so callers must pass a fully filled object.
            SqlParameter[] parameters = {
				                            Database.MakeInParam("@cid",SqlDbType.Int,4,info.cid),
                                            Database.MakeInParam("@parentid",SqlDbType.Int,4,info.parentid),
				                            Database.MakeInParam("@orderno",SqlDbType.Int,4,info.orderno),
				                            Database.MakeInParam("@categoryname",SqlDbType.VarChar,20,info.categoryname),
                                            Database.MakeInParam("@shortname",SqlDbType.VarChar,20,info.shortname)};
            Database.ExecuteNonQuery(CommandType.Text, strSql, parameters);
        }



        public static ArticleCategory GetArticleCategoryById(int cid)
        {
            string strSql = "select * from [hf_articlecategorys] where cid=" + cid;
            // Stays null when no row matches, so an unknown cid returns null rather than throwing.
            ArticleCategory info = null;
            DataTable dt = Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                info = new ArticleCategory();
                // Each value is parsed from its string form; a DBNull prints as an empty string,
                // and int.Parse then throws a FormatException.
                info.cid = int.Parse(dr["cid"].ToString());
                info.parentid = int.Parse(dr["parentid"].ToString());
                info.orderno = int.Parse(dr["orderno"].ToString());
                info.categoryname = dr["categoryname"].ToString();
                info.shortname = dr["shortname"].ToString();
            }
            return info;
        }

        public static DataTable GetAll()
        {
            // Sorted by orderno ascending with ties broken by cid. For example, orderno 1/cid 5
            // comes before orderno 1/cid 7, and both come before orderno 2/cid 3.
            string strSql = "select * from [hf_articlecategorys] order by orderno asc,cid asc";
            return Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
        }

        public static DataTable GetListByParentId(int parentid)
        {
            // Returns only the direct children of parentid, in the same order as GetAll. A new
            // ArticleCategory has a parentid of 0 by default.
            string strSql = "select * from [hf_articlecategorys] where parentid=" + parentid + " order by orderno asc,cid asc";
            return Database.ExecuteDataset(CommandType.Text, strSql).Tables[0];
        }
    }
}
