/*
 * Holds one house listing as plain get/set properties, plus a few computed read-only ones that
 * format it for display. roomtypedesc builds the layout label from the room, hall and toilet
 * counts. viewurl picks the rental or sell page from sourcetype, and coverphotoviewforbroker
 * chooses between the cover photo and a fixed placeholder. Fields from orientation onward start as
 * string.Empty or false, while the earlier string fields start null.
 */
using System;
namespace BraleBex.Core.Model
{
    /// <summary>
    /// 实体类House 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class House
    {

        private int _hid;
        private string _internalno;
        private int _areaid;
        private string _areaname;
        private string _zone;
        private string _address;
        private int _classid;
        private string _houseclass;
        private int _totalfloor;
        private int _floorno;
        private int _roomcount;
        private int _hallcount;
        private int _toiletcount;
        private int _buildingarea;
        private string _decorate;
        private string _furnishings;
        /// <summary>
        /// rentmoney is an int while sellmoney is a decimal, so only the sale price keeps
        /// fractional amounts.
        /// </summary>
        private int _rentmoney;
        private decimal _sellmoney;
        private string _title;
        private string _detail;
        /// <summary>
        /// datecreated and dateupdated hold DateTime.MinValue until they are assigned.
        /// </summary>
        private DateTime _datecreated;
        private DateTime _dateupdated;
        private string _linkman;
        private string _linktel;
        private int _views;
        /// <summary>
        /// viewurl treats 1 as rental and anything else as sale, while AgentFactory counts 1 as
        /// rental and 2 as sale. A value other than 1 or 2 therefore links to the sell page but is
        /// counted in neither total.
        /// </summary>
        private int _sourcetype;
        /// <summary>
        /// AgentFactory's sell and rental counts select hf_houses rows by a uid column of the same
        /// name.
        /// </summary>
        private int _uid;
        private bool _isagent;

        /// <summary>
        /// hid is the number that viewurl puts into the page path.
        /// </summary>
        public int hid
        {
            set { _hid = value; }
            get { return _hid; }
        }
        public string internalno
        {
            set { _internalno = value; }
            get { return _internalno; }
        }
        public int areaid
        {
            set { _areaid = value; }
            get { return _areaid; }
        }
        public string areaname
        {
            set { _areaname = value; }
            get { return _areaname; }
        }
        public string zone
        {
            set { _zone = value; }
            get { return _zone; }
        }
        public string address
        {
            set { _address = value; }
            get { return _address; }
        }
        /// <summary>
        /// classid and houseclass are separate fields, and nothing here keeps them in step.
        /// </summary>
        public int classid
        {
            set { _classid = value; }
            get { return _classid; }
        }
        public string houseclass
        {
            set { _houseclass = value; }
            get { return _houseclass; }
        }
        public int totalfloor
        {
            set { _totalfloor = value; }
            get { return _totalfloor; }
        }
        public int floorno
        {
            set { _floorno = value; }
            get { return _floorno; }
        }
        public int roomcount
        {
            set { _roomcount = value; }
            get { return _roomcount; }
        }
        public int hallcount
        {
            set { _hallcount = value; }
            get { return _hallcount; }
        }
        public int toiletcount
        {
            set { _toiletcount = value; }
            get { return _toiletcount; }
        }
        /// <summary>
        /// The room count is always written, even at 0, while the hall and toilet parts appear only
        /// when positive. For example, roomcount 3, hallcount 2 and toiletcount 0 give "3室2厅", and
        /// all zeros give "0室".
        /// </summary>
        public string roomtypedesc
        {
            get
            {
                string roomtypedesc =roomcount.ToString() + "室";
                if (hallcount > 0) roomtypedesc += hallcount + "厅";
                if (toiletcount > 0) roomtypedesc += toiletcount + "卫";
                return roomtypedesc;
            }
        }
        public int buildingarea
        {
            set { _buildingarea = value; }
            get { return _buildingarea; }
        }
        public string decorate
        {
            set { _decorate = value; }
            get { return _decorate; }
        }
        public string furnishings
        {
            set { _furnishings = value; }
            get { return _furnishings; }
        }
        public int rentmoney
        {
            set { _rentmoney = value; }
            get { return _rentmoney; }
        }
        public decimal sellmoney
        {
            set { _sellmoney = value; }
            get { return _sellmoney; }
        }
        public string title
        {
            set { _title = value; }
            get { return _title; }
        }
        public string detail
        {
            set { _detail = value; }
            get { return _detail; }
        }
        public DateTime datecreated
        {
            set { _datecreated = value; }
            get { return _datecreated; }
        }
        public DateTime dateupdated
        {
            set { _dateupdated = value; }
            get { return _dateupdated; }
        }
        public string linkman
        {
            set { _linkman = value; }
            get { return _linkman; }
        }
        public string linktel
        {
            set { _linktel = value; }
            get { return _linktel; }
        }
        public int views
        {
            set { _views = value; }
            get { return _views; }
        }
        public int sourcetype
        {
            set { _sourcetype = value; }
            get { return _sourcetype; }
        }
        public int uid
        {
            set { _uid = value; }
            get { return _uid; }
        }
        public bool isagent
        {
            set { _isagent = value; }
            get { return _isagent; }
        }

        /// <summary>
        /// The path is computed on each read from sourcetype and hid, so it follows later changes
        /// to either.
        /// </summary>
        public string viewurl
        {
            get
            {
                // Example: hid 42 with sourcetype 1 gives "/house/rental/42.aspx"; with sourcetype
                // 0, the default, it gives "/house/sell/42.aspx".
                if (sourcetype == 1) { return string.Format("/house/rental/{0}.aspx", hid); }
                else { return string.Format("/house/sell/{0}.aspx", hid); }
            }
        }

        private string _orientation = string.Empty;
        /// <summary>
        /// 朝向
        /// </summary>
        public string orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }
        private bool _iscommend = false;
        /// <summary>
        /// 是否推荐房源
        /// </summary>
        public bool iscommend
        {
            get { return _iscommend; }
            set { _iscommend = value; }
        }
        private string _maplnglat = string.Empty;
        /// <summary>
        /// 地图坐标,格式是： x,y
        /// </summary>
        public string maplnglat
        {
            // The text is stored as given; nothing here checks the x,y format.
            get { return _maplnglat; }
            set { _maplnglat = value; }
        }
        private bool _isphoto = false;
        /// <summary>
        /// 是否包含图片（指房源配图）
        /// </summary>
        public bool isphoto
        {
            get { return _isphoto; }
            set { _isphoto = value; }
        }
        private string _coverphoto = string.Empty;
        /// <summary>
        /// 封面图片（指房源配图）
        /// </summary>
        public string coverphoto
        {
            get { return _coverphoto; }
            set { _coverphoto = value; }
        }

        public string coverphotoviewforbroker
        {
            get {
                // Only isphoto decides the result. With isphoto false, a set coverphoto is
                // ignored; with isphoto true, an empty coverphoto is returned as is.
                if (isphoto)
                {
                    return  coverphoto;
                }else
                    return "/broker/templates/default/nopic.jpg";
            }
        }

        private string _videourl = string.Empty;
        /// <summary>
        /// 视频地址
        /// </summary>
        public string videourl
        {
            get { return _videourl; }
            set { _videourl = value; }
        }

    }
}
