/*
 * Serializable record of one member account: login name, password, email, phone, avatar path, a
 * numeric user type, personal and company details, approval and visit tracking. Optional text
 * fields start as empty strings. uid starts at 0, and username, password and email start null
 * until they are set. Creation and last-visit times default to the construction time, and the
 * visit count defaults to 0.
 */
using System;

namespace BraleBex.Core.Model
{
    /// <summary>
    /// 会员信息实体类
    /// </summary>
    [Serializable]
    public class Member
    {
        private int _uid;

        /// <summary>
        /// 用户ID
        /// </summary>
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _username;

        /// <summary>
        /// 用户名
        /// </summary>
        public string username
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// The value is kept exactly as assigned; this class neither transforms nor checks it.
        /// </summary>
        private string _password;

        /// <summary>
        /// 密码
        /// </summary>
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _email;

        /// <summary>
        /// 邮箱
        /// </summary>
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// The empty-string defaults on this field and the text fields below it let callers read
        /// them without null checks.
        /// </summary>
        private string _tel = string.Empty;

        /// <summary>
        /// 电话
        /// </summary>
        public string tel
        {
            get { return _tel; }
            set { _tel = value; }
        }

        private string _avatar = string.Empty;
        /// <summary>
        /// 头像路径
        /// </summary>
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }

        /// <summary>
        /// Stored as a bare int that defaults to 0; this class gives its values no meaning.
        /// </summary>
        private int _usertype;

        /// <summary>
        /// 用户类型
        /// </summary>
        public int usertype
        {
            get { return _usertype; }
            set { _usertype = value; }
        }

        private string _realname = string.Empty;

        /// <summary>
        /// 真实姓名
        /// </summary>
        public string realname
        {
            get { return _realname; }
            set { _realname = value; }
        }

        private string _companyname = string.Empty;

        /// <summary>
        /// 单位名称
        /// </summary>
        public string companyname
        {
            get { return _companyname; }
            set { _companyname = value; }
        }

        private string _companyaddress = string.Empty;

        /// <summary>
        /// 单位地址
        /// </summary>
        public string companyaddress
        {
            get { return _companyaddress; }
            set { _companyaddress = value; }
        }

        private string _companytel = string.Empty;

        /// <summary>
        /// 单位电话
        /// </summary>
        public string companytel
        {
            get { return _companytel; }
            set { _companytel = value; }
        }

        /// <summary>
        /// Both dates default to DateTime.Now at construction, so a member built without assigning
        /// them carries the moment it was created rather than a stored value.
        /// </summary>
        private DateTime _datecreated = DateTime.Now;

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime datecreated
        {
            get { return _datecreated; }
            set { _datecreated = value; }
        }

        private DateTime _lastvisit = DateTime.Now;

        /// <summary>
        /// 最后登录时间
        /// </summary>
        public DateTime lastvisit
        {
            get { return _lastvisit; }
            set { _lastvisit = value; }
        }

        /// <summary>
        /// Starts at 0, and nothing in this class increments it, so counting visits is up to
        /// callers.
        /// </summary>
        private int _visittimes = 0;

        /// <summary>
        /// 访问次数
        /// </summary>
        public int visittimes
        {
            get { return _visittimes; }
            set { _visittimes = value; }
        }

        /// <summary>
        /// Defaults to false, so a new member is unapproved until this is set.
        /// </summary>
        private bool _ischecked;

        /// <summary>
        /// 是否审核
        /// </summary>
        public bool ischecked
        {
            get { return _ischecked; }
            set { _ischecked = value; }
        }
    }
}
