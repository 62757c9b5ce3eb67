/*
 * Serializable data holder for an agent's profile: contact details, company, area reference,
 * contract counts, timestamps and counters. Each property reads or writes its backing field
 * directly with no checks. A new instance starts with score and views at 0 and with ischecked and
 * isauthenticated false.
 */
using System;

namespace BraleBex.Core.Model
{
	/// <summary>
	/// 经纪人
	/// </summary>
	[Serializable()]
    public class Agent
    {
        #region Model
		/// <summary>
		/// [Serializable] makes binary serialization store these private fields by name, so
		/// renaming a field changes the serialized form.
		/// </summary>
		private int _uid;
        private string _realname;
        private string _companyname;
        private string _tel;
        private string _qq;
        private string _msn;
        private string _email;
        private string _signature;
        private int _sellcount;
        private int _rentalcount;
        /// <summary>
        /// areaid and areaname are stored separately; nothing in this class keeps the name in line
        /// with the id.
        /// </summary>
        private int _areaid;
        private string _areaname;
        /// <summary>
        /// The DateTime fields have no initializer, so a new instance reports DateTime.MinValue
        /// until they are set.
        /// </summary>
        private DateTime _dateupdated;
        private DateTime _datecreated;
        /// <summary>
        /// Explicit starting values: a new agent has no score and no views.
        /// </summary>
        private int _score=0;
        private int _views=0;
        /// <summary>
        /// Both flags start false, so a new agent is neither checked nor authenticated until they
        /// are set.
        /// </summary>
        private bool _ischecked=false;
        private bool _isauthenticated = false;

        public int uid
        {
            set { _uid = value; }
            get { return _uid; }
        }
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string realname
        {
            set { _realname = value; }
            get { return _realname; }
        }
        /// <summary>
        /// 所属公司
        /// </summary>
        public string companyname
        {
            set { _companyname = value; }
            get { return _companyname; }
        }
        /// <summary>
        /// 电话
        /// </summary>
        public string tel
        {
            set { _tel = value; }
            get { return _tel; }
        }
        /// <summary>
        /// qq
        /// </summary>
        public string qq
        {
            set { _qq = value; }
            get { return _qq; }
        }
        /// <summary>
        /// msn
        /// </summary>
        public string msn
        {
            set { _msn = value; }
            get { return _msn; }
        }
        /// <summary>
        /// Email
        /// </summary>
        public string email
        {
            set { _email = value; }
            get { return _email; }
        }
        /// <summary>
        /// 简介
        /// </summary>
        public string signature
        {
            set { _signature = value; }
            get { return _signature; }
        }
        /// <summary>
        /// 卖房合同数
        /// </summary>
        public int sellcount
        {
            set { _sellcount = value; }
            get { return _sellcount; }
        }
        /// <summary>
        /// 租房合同数
        /// </summary>
        public int rentalcount
        {
            set { _rentalcount = value; }
            get { return _rentalcount; }
        }
        public int areaid
        {
            set { _areaid = value; }
            get { return _areaid; }
        }
        /// <summary>
        /// 所在区域
        /// </summary>
        public string areaname
        {
            set { _areaname = value; }
            get { return _areaname; }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime dateupdated
        {
            set { _dateupdated = value; }
            get { return _dateupdated; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime datecreated
        {
            set { _datecreated = value; }
            get { return _datecreated; }
        }
        public int score
        {
            set { _score = value; }
            get { return _score; }
        }
        public int views
        {
            set { _views = value; }
            get { return _views; }
        }
        /// <summary>
        /// ischecked and isauthenticated are separate flags; setting one leaves the other
        /// unchanged.
        /// </summary>
        public bool ischecked
        {
            set { _ischecked = value; }
            get { return _ischecked; }
        }
        public bool isauthenticated
        {
            set { _isauthenticated = value; }
            get { return _isauthenticated; }
        }
        #endregion Model

	}
}
