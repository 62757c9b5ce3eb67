/*
 * Holds one article category row as plain get/set properties over private fields, with no checks
 * of their own. String fields start empty and int fields start at 0, so a new object has a
 * parentid and orderno of 0 until they are set.
 */
namespace BraleBex.Core.Model
{
    public class ArticleCategory
    {
        /// <summary>
        /// Has no initializer, so it stays 0 until ArticleCategoryFactory fills it from a row; the
        /// insert never reads it.
        /// </summary>
        private int _cid;
        /// <summary>
        /// 类别ID
        /// </summary>
        public int cid
        {
            get { return _cid; }
            set { _cid = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string categoryname
        {
            get { return _categoryname; }
            set { _categoryname = value; }
        }

        public string shortname
        {
            get { return _shortname; }
            set { _shortname = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int orderno
        {
            get { return _orderno; }
            set { _orderno = value; }
        }

        public int parentid
        {
            get { return _parentid; }
            set { _parentid = value; }
        }

        private string _categoryname = string.Empty;
        private string _shortname = string.Empty;
        private int _parentid = 0;
        private int _orderno = 0;
    }
}
