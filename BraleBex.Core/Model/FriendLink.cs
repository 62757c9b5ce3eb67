/*
 * Serializable data holder for one friend link: an id, a site name, a URL, a sort number, an
 * approval flag and a creation time, each exposed through a plain get/set property.
 */
using System;

namespace BraleBex.Core.Model
{
    /// <summary>
    /// 友情链接实体
    /// </summary>
    [Serializable]
    public class FriendLink
    {
        private int _linkid;

        /// <summary>
        /// 链接ID
        /// </summary>
        public int linkid
        {
            get { return _linkid; }
            set { _linkid = value; }
        }

        private string _sitename;

        /// <summary>
        /// 站点名称
        /// </summary>
        public string sitename
        {
            get { return _sitename; }
            set { _sitename = value; }
        }

        private string _linkurl;

        /// <summary>
        /// 链接URL
        /// </summary>
        public string linkurl
        {
            get { return _linkurl; }
            set { _linkurl = value; }
        }

        private int _orderno;

        /// <summary>
        /// 排序号
        /// </summary>
        public int orderno
        {
            get { return _orderno; }
            set { _orderno = value; }
        }

        /// <summary>
        /// Defaults to false, so a new link is unapproved until this is set.
        /// </summary>
        private bool _ischecked;

        /// <summary>
        /// 是否审核通过
        /// </summary>
        public bool ischecked
        {
            get { return _ischecked; }
            set { _ischecked = value; }
        }

        /// <summary>
        /// Defaults to the local time when the object is constructed, so a new link has a creation
        /// time even if none is assigned.
        /// </summary>
        private DateTime _createtime = DateTime.Now;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
    }
}
