/*
 * Maps Article objects to and from rows of the hf_articles table. It covers single-row writes and
 * reads keyed by aid, per-category counts and moves keyed by cid, and a filtered paged listing.
 * Writes and single lookups go through the Database helper, using either named parameters or SQL
 * text built from integer arguments. The paged listing opens its own SqlConnection from SiteConfig
 * and calls a stored procedure. The class keeps no state between calls, and both row-to-Article
 * mappings copy the same columns with the same parsing rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using BraleBex.Core.Model;
using BraleBex.Core.Common;

namespace BraleBex.Core.Factory
{
   /// <summary>
   /// Has no fields and every member is static, so callers need no instance and this class imposes
   /// no order of calls.
   /// </summary>
   public class ArticleFactory
    {



       #region 添加
       /// <summary>
       /// 添加
       /// </summary>
       public static void AddArticle(Article info)
       {
           // The column list and the VALUES list are matched by position, so a new column must be
           // added to both and to the parameter array below. aid is not inserted, and the method
           // returns nothing, so the caller does not learn the new row's aid from here.
           string sql = @"INSERT INTO [hf_articles] ( 
                            [title] ,
                            [fulltitle] ,
                            [includepicpath] ,
                            [isincludepic] ,
                            [iscommend] ,
                            [istop] ,
                            [islink] ,
                            [linkurl] ,
                            [tags] ,
                            [summary] ,
                            [author] ,
                            [copyfrom] ,
                            [content] ,
                            [hits] ,
                            [createtime] ,
                            [updatetime] ,
                            [ischecked] ,
                            [cid] ,
                            [titlecolor] ,
                            [titlestyle] ) VALUES (@title,@fulltitle,@includepicpath,@isincludepic,@iscommend,@istop,@islink,@linkurl,@tags,@summary,@author,@copyfrom,@content,@hits,@createtime,@updatetime,@ischecked,@cid,@titlecolor,@titlestyle)";

            // Each parameter name must match a placeholder in the SQL. The sizes (50, 100, 300 and
            // so on) are the lengths handed to Database.MakeInParam, and content goes as NText
            // with size 0. hits and createtime are taken from info exactly as given and are not
            // defaulted here.
            SqlParameter[] parameters = new SqlParameter[]{
					Database.MakeInParam("@title",SqlDbType.VarChar,50,info.title),
					Database.MakeInParam("@fulltitle",SqlDbType.VarChar,100,info.fulltitle),
					Database.MakeInParam("@includepicpath",SqlDbType.VarChar,50,info.includepicpath),
					Database.MakeInParam("@isincludepic",SqlDbType.Bit,1,info.isincludepic),
					Database.MakeInParam("@iscommend",SqlDbType.Bit,1,info.iscommend),
					Database.MakeInParam("@istop",SqlDbType.Bit,1,info.istop),
					Database.MakeInParam("@islink",SqlDbType.Bit,1,info.islink),
					Database.MakeInParam("@linkurl",SqlDbType.VarChar,100,info.linkurl),
					Database.MakeInParam("@tags",SqlDbType.VarChar,50,info.tags),
					Database.MakeInParam("@summary",SqlDbType.VarChar,300,info.summary),
					Database.MakeInParam("@author",SqlDbType.VarChar,50,info.author),
					Database.MakeInParam("@copyfrom",SqlDbType.VarChar,50,info.copyfrom),
					Database.MakeInParam("@content",SqlDbType.NText,0,info.content),
					Database.MakeInParam("@hits",SqlDbType.Int,4,info.hits),
					Database.MakeInParam("@createtime",SqlDbType.DateTime,8,info.createtime),
					Database.MakeInParam("@updatetime",SqlDbType.DateTime,8,info.updatetime),
					Database.MakeInParam("@ischecked",SqlDbType.Bit,1,info.ischecked),
					Database.MakeInParam("@cid",SqlDbType.Int,4,info.cid),
					Database.MakeInParam("@titlecolor",SqlDbType.VarChar,10,info.titlecolor),
					Database.MakeInParam("@titlestyle",SqlDbType.VarChar,20,info.titlestyle)                                        
                                        };
            // Nothing is returned to the caller, so success is not reported back from this method.
            Database.ExecuteNonQuery(CommandType.Text, sql, parameters);       
       }
       #endregion

       #region 删除
       /// <summary>
       /// 删除
       /// </summary>
       public static void DeleteArticle(int aid)
       {
           // aid is an int, so the concatenated text is always a plain number: aid 42 gives
           // "delete from [hf_articles] where aid=42". An aid with no matching row deletes
           // nothing, and the caller is not told.
           string sql = "delete from [hf_articles] where aid=" + aid.ToString();
           Database.ExecuteNonQuery(CommandType.Text, sql);
       }
       #endregion

       #region 更新
       /// <summary>
       /// 更新
       /// </summary>
       public static void UpdateArticle(Article info)
       {
           // Rewrites every editable column of the row whose aid matches info.aid but leaves hits
           // out, so hit counts change only through UpdateHits and survive an edit. createtime is
           // overwritten with whatever info carries, so callers must pass the original creation
           // time to keep it.
           string sql = @"UPDATE [hf_articles] set 
                            [title] = @title,
                            [fulltitle] = @fulltitle,
                            [includepicpath] = @includepicpath,
                            [isincludepic] = @isincludepic,
                            [iscommend] = @iscommend,
                            [istop] = @istop,
                            [islink] = @islink,
                            [linkurl] = @linkurl,
                            [tags] = @tags,
                            [summary] = @summary,
                            [author] = @author,
                            [copyfrom] = @copyfrom,
                            [content] = @content,
                            [createtime] = @createtime,
                            [updatetime] = @updatetime,
                            [ischecked] = @ischecked,
                            [cid] = @cid,
                            [titlecolor] = @titlecolor,
                            [titlestyle] = @titlestyle WHERE [aid] = @aid";
           // Same parameter set as AddArticle, minus @hits and plus @aid, which selects the row to
           // change; if info.aid matches no row, nothing is changed.
           SqlParameter[] parameters = new SqlParameter[]{
                                              Database.MakeInParam("@title",SqlDbType.VarChar,50,info.title),
					Database.MakeInParam("@fulltitle",SqlDbType.VarChar,100,info.fulltitle),
					Database.MakeInParam("@includepicpath",SqlDbType.VarChar,50,info.includepicpath),
					Database.MakeInParam("@isincludepic",SqlDbType.Bit,1,info.isincludepic),
					Database.MakeInParam("@iscommend",SqlDbType.Bit,1,info.iscommend),
					Database.MakeInParam("@istop",SqlDbType.Bit,1,info.istop),
					Database.MakeInParam("@islink",SqlDbType.Bit,1,info.islink),
					Database.MakeInParam("@linkurl",SqlDbType.VarChar,100,info.linkurl),
					Database.MakeInParam("@tags",SqlDbType.VarChar,50,info.tags),
					Database.MakeInParam("@summary",SqlDbType.VarChar,300,info.summary),
					Database.MakeInParam("@author",SqlDbType.VarChar,50,info.author),
					Database.MakeInParam("@copyfrom",SqlDbType.VarChar,50,info.copyfrom),
					Database.MakeInParam("@content",SqlDbType.NText,0,info.content),
					Database.MakeInParam("@createtime",SqlDbType.DateTime,8,info.createtime),
					Database.MakeInParam("@updatetime",SqlDbType.DateTime,8,info.updatetime),
					Database.MakeInParam("@ischecked",SqlDbType.Bit,1,info.ischecked),
					Database.MakeInParam("@cid",SqlDbType.Int,4,info.cid),
					Database.MakeInParam("@titlecolor",SqlDbType.VarChar,10,info.titlecolor),
					Database.MakeInParam("@titlestyle",SqlDbType.VarChar,20,info.titlestyle),
					Database.MakeInParam("@aid",SqlDbType.Int,4,info.aid)
                                        };
           Database.ExecuteNonQuery(CommandType.Text, sql, parameters);
       }
       #endregion
       #region 更新点击数
       /// <summary>
       /// 更新点击数
       /// </summary>
       public static void UpdateHits(int aid,int count)
       {
           // The addition happens inside the UPDATE rather than as a read and then a write in C#.
           // For example, aid 7 and count 1 give "update hf_articles set hits=hits+1 where aid=7".
           // A negative count such as -2 becomes hits+-2 and lowers the total.
           string sql = "update hf_articles set hits=hits+" + count.ToString () + " where aid=" + aid;
           Database.ExecuteNonQuery(CommandType.Text, sql);
       }
       #endregion

       #region 根据Id信息
       /// <summary>
       /// 根据Id信息
       /// </summary>
       public static Article GetArticleById(int aid)
       {
           // For example, aid 5 yields "select * from [hf_articles] where aid=5"; info stays null
           // unless a row comes back.
           string sql = "select * from [hf_articles] where aid=" + aid.ToString();
           Article info = null;
           // Tables[0] is the one result set that the single SELECT produces.
           DataTable dt = Database.ExecuteDataset(CommandType.Text, sql).Tables [0];
           // When no row matches, the method returns null, so callers must check for it before
           // use.
           if (dt.Rows.Count > 0)
           {
               DataRow dr = dt.Rows[0];
               info = new Article();
               // Every field is parsed from its ToString() text. A NULL column arrives as DBNull,
               // whose text is empty, so int.Parse, bool.Parse and DateTime.Parse throw
               // FormatException for a NULL in aid, cid, hits, the bit columns or the dates.
               // String columns just come back empty.
               info.aid = int.Parse(dr["aid"].ToString ());
               info.author = dr["author"].ToString();
               info.cid = int.Parse(dr["cid"].ToString());
               info.content = dr["content"].ToString();
               info.copyfrom = dr["copyfrom"].ToString();
               // DateTime values round-trip through their default text in the current culture,
               // which shows whole seconds, so any milliseconds stored in the row are dropped.
               info.createtime = DateTime.Parse(dr["createtime"].ToString());
               info.fulltitle = dr["fulltitle"].ToString();
               info.hits = int.Parse(dr["hits"].ToString());
               info.includepicpath = dr["includepicpath"].ToString();
               // A bit column arrives as a bool whose text is "True" or "False", and bool.Parse
               // turns that back into the same value.
               info.ischecked = bool.Parse(dr["ischecked"].ToString());
               info.iscommend = bool.Parse(dr["iscommend"].ToString());
               info.isincludepic = bool.Parse(dr["isincludepic"].ToString());
               info.islink = bool.Parse(dr["islink"].ToString());
               info.istop = bool.Parse(dr["istop"].ToString());
               info.linkurl =dr["linkurl"].ToString();
               info.summary = dr["summary"].ToString();
               info.tags = dr["tags"].ToString();
               info.title = dr["title"].ToString();
               info.titlecolor = dr["titlecolor"].ToString();
               info.titlestyle = dr["titlestyle"].ToString();
               info.updatetime = DateTime.Parse(dr["updatetime"].ToString());

           }
           return info;
       }
       #endregion


       #region 根据栏目Id得到文章数
       /// <summary>
       /// 根据栏目Id得到文章数
       /// </summary>
       public static int GetArticleCountByCid(int  cid)
       {
           // count(*) always returns one row, so a category with no articles yields 0 rather than
           // null. For example, cid 3 gives "select count(*) from [hf_articles] where cid=3".
           string sql = "select count(*) from [hf_articles] where cid=" + cid.ToString();
           return int.Parse(Database.ExecuteScalar(CommandType.Text, sql).ToString());
        
       }
       #endregion

       #region 移动文章到指定栏目
       /// <summary>
       /// 移动文章到指定栏目
       /// </summary>
       /// <param name="sourceCid"></param>
       /// <param name="targetCid"></param>
       public static void MoveArticleToTargetCategory(int sourceCid, int targetCid)
       {
           // Moves every article of sourceCid in one statement: sourceCid 3 and targetCid 8 give
           // "update [hf_articles] set cid=8 where cid=3". The target cid is not checked here, and
           // equal ids leave the rows as they were.
           string sql = string.Format("update [hf_articles] set cid={0} where cid={1}", targetCid, sourceCid);
           Database.ExecuteNonQuery(CommandType.Text, sql);
       }
       #endregion


       #region 根据查询条件得到信息列表信息
       /// <summary>
       /// 根据查询条件得到文章列表.内部使用了分页存储过程
       /// </summary>
       /// <param name="whereSql"></param>
       /// <param name="pageIndex"></param>
       /// <param name="pageSize"></param>
       /// <param name="totalcount"></param>
       public static List<Article> GetListByPaging(string whereSql, int pageIndex, int pageSize,ref int totalcount)
       {
           // totalcount is cleared first, so if the procedure call throws, the caller's variable
           // holds 0 rather than an older total.
           totalcount = 0;
           List<Article> alist = new List<Article>();
           Article modelarticle=null;
           // Uses its own connection from SiteConfig rather than the Database helper, and reads an
           // output parameter from the command after the reader. The using block disposes the
           // connection even if reading throws.
           using (SqlConnection conn = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
           {
               SqlCommand cmd = new SqlCommand();
               cmd.Connection = conn;
               cmd.CommandType = CommandType.StoredProcedure;
               // proc_listPage receives the table name, the column list, page size and number,
               // sort column, sort flag and filter as inputs; of its two outputs, only @Counts is
               // read back.
               cmd.CommandText = "proc_listPage";//存储过程名
               cmd.Parameters.Add("@tblName", SqlDbType.NVarChar).Value = "hf_articles";
               cmd.Parameters.Add("@fldName", SqlDbType.NVarChar).Value = "*";
               cmd.Parameters.Add("@pageSize", SqlDbType.Int).Value = pageSize;
               cmd.Parameters.Add("@page", SqlDbType.Int).Value = pageIndex;
               // Output parameters are added without values for the procedure to fill, and
               // SqlClient makes their values available only after the reader is closed.
               SqlParameter parm = new SqlParameter("@pageCount", SqlDbType.Int);
               parm.Direction = ParameterDirection.Output;
               cmd.Parameters.Add(parm);
               parm = new SqlParameter("@Counts", SqlDbType.Int);
               parm.Direction = ParameterDirection.Output;
               cmd.Parameters.Add(parm);
               cmd.Parameters.Add("@fldSort", SqlDbType.NVarChar).Value = "aid";
               // @Sort and @Dist are fixed bits, and @fldSort and @ID both name aid, so every call
               // sorts and keys on aid with the same flags. Only the filter, page and page size
               // vary between calls.
               cmd.Parameters.Add("@Sort", SqlDbType.Bit).Value = 1;
               // whereSql is passed on unchanged as the filter text; this method adds nothing to
               // it, and an empty string is handed on as is.
               cmd.Parameters.Add("@strCondition", SqlDbType.NVarChar).Value = whereSql;
               cmd.Parameters.Add("@ID", SqlDbType.NVarChar).Value = "aid";
               cmd.Parameters.Add("@Dist", SqlDbType.Bit).Value = 0;


               //执行SQL
               conn.Open();
               SqlDataReader datareader = cmd.ExecuteReader();
               while (datareader.Read())
               {
                   // A new Article is built for each row using the same column rules as
                   // GetArticleById, so a NULL numeric, bit or date column throws here as well and
                   // ends the whole listing.
                   modelarticle = new Article();
                   modelarticle.aid = int.Parse(datareader["aid"].ToString());
                   modelarticle.author = datareader["author"].ToString();
                   modelarticle.cid = int.Parse(datareader["cid"].ToString());
                   modelarticle.content = datareader["content"].ToString();
                   modelarticle.copyfrom = datareader["copyfrom"].ToString();
                   modelarticle.createtime =DateTime.Parse( datareader["createtime"].ToString());
                   modelarticle.fulltitle = datareader["fulltitle"].ToString();
                   modelarticle.hits =int.Parse(datareader["hits"].ToString());
                   modelarticle.includepicpath = datareader["includepicpath"].ToString();
                   modelarticle.ischecked=bool.Parse (datareader["ischecked"].ToString ());
                   modelarticle.iscommend = bool.Parse (datareader["iscommend"].ToString ());
                   modelarticle.isincludepic = bool.Parse(datareader["isincludepic"].ToString ());
                   modelarticle.islink=bool.Parse (datareader["islink"].ToString ());
                   modelarticle.istop = bool.Parse(datareader["istop"].ToString ());
                   modelarticle.linkurl = datareader["linkurl"].ToString();
                   modelarticle.summary = datareader["summary"].ToString();
                   modelarticle.tags = datareader["tags"].ToString();
                   modelarticle.title = datareader["title"].ToString();
                   modelarticle.titlecolor = datareader["titlecolor"].ToString();
                   modelarticle.titlestyle = datareader["titlestyle"].ToString();
                   modelarticle.updatetime = DateTime.Parse(datareader["updatetime"].ToString());
                  
                   alist.Add(modelarticle);
               }
               // The reader must be closed before the output parameter is read, because @Counts is
               // filled only once the result set has been consumed and closed; reading it earlier
               // would not see the procedure's value.
               datareader.Close();
               conn.Close();
               // @pageCount is not read, so callers work out page counts from totalcount and
               // pageSize: 45 rows at 10 per page makes 5 pages.
               totalcount =Convert.ToInt32 ( cmd.Parameters["@Counts"].Value);
             

           }
           // When the page has no rows, an empty list is returned, not null.
           return alist;
       }
       #endregion


    }
}
