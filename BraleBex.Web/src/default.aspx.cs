/*
 * Home page. On the first request it loads house statistics and friend links, and the markup calls
 * the public Get methods and HomeFlashVarStr to fill each block. Every list method builds filter
 * text that begins with " and ", then asks a factory for page 1 with count rows. The total count
 * comes back by ref and is ignored. Sale and rental lists sort by hid using the true flag.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Web
{
    public class _default : System.Web.UI.Page
    {
        protected siteheader siteheader1;
        protected Repeater rptFriendLinks;
        protected sitefooter sitefooter1;

        private HouseStat _houseStat;
        private HouseExpStat _houseexpstat;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                HouseStatInfo = HouseStatFactory.GetHouseStat();
                HouseExpStatInfo = HouseStatFactory.GetHouseExpStat();
                // The argument 1 is passed through to the factory unchanged.
                rptFriendLinks.DataSource = FriendLinkFactory.GetAll(1);
                rptFriendLinks.DataBind();
            }
        }

        /// <summary>
        /// 获得顶部出售房源
        /// </summary>
        public List<House> GetSellHouses(int count, bool ispic)
        {
            int totalcount = 0;
            // sourcetype 2 is the second-hand type listed in GetHouses' comment.
            string query = " and sourcetype=2";
            if (ispic)
            {
                // In picture mode the filter needs both a photo and the recommended flag. The
                // rental version needs only a photo.
                query += " and isphoto=1 and iscommend=1 ";
            }
            return HouseFactory.GetListByPaging(query, 1, count, HouseSortField.hid.ToString(), true, ref totalcount);
        }

        /// <summary>
        /// 获得文章
        /// </summary>
        public List<Article> GetArticles(int cid, int count, bool istop)
        {
            int totalcount = 0;
            // The filter starts as a single space. A cid of 0 leaves it unfiltered by category.
            // Otherwise the text is replaced, not appended, so cid=3 with istop gives " and cid=3
            // and istop=1".
            string query = " ";
            if (cid != 0)
                query = " and cid=" + cid;
            if (istop)
                query += " and istop=1";
            return ArticleFactory.GetListByPaging(query, 1, count, ref totalcount);
        }


        /// <summary>
        /// 获得新楼盘
        /// </summary>
        public List<NewHouse> GetNewHouses(int count, bool iscommended)
        {
            int totalcount = 0;
            string query = " ";
            // With the flag off, all new-house entries qualify, sorted by "hid".
            if (iscommended)
                query = " and iscommended=1 ";
            return NewHouseFactory.GetListByPaging(query, "hid", 1, count, ref totalcount);
        }


        /// <summary>
        /// 最新的求购房源
        /// </summary>
        public List<RequestHouse> GetRequestHouses(int count, int requestType)
        {
            int totalcount = 0;
            string query = " ";
            // Any requestType other than 1 or 2 leaves the filter blank, so both request types are
            // returned.
            if (requestType == 1)
            {
                query = " and requesttype=1 ";
            }
            else if (requestType == 2)
            {
                query = " and requesttype=2 ";
            }

            return RequestHouseFactory.GetListByPaging(query, 1, count, ref totalcount);
        }

        /// <summary>
        /// 1 出租 2 二手
        /// </summary>
        public List<House> GetHouses(int sourceType, string cid, int count)
        {
            int totalcount = 0;
            List<string> classids = new List<string>();
            // Null cid counts as empty. Each comma-separated part is trimmed and kept only if it
            // parses as an int, then written back from that int, so "3, x,5" becomes "3,5".
            foreach (string part in (cid ?? string.Empty).Split(','))
            {
                int classid;
                if (int.TryParse(part.Trim(), out classid))
                    classids.Add(classid.ToString());
            }
            // Example: sourceType 1 with "3,5" gives " and sourcetype=1 and classid in (3,5) ". If
            // no part parses, the in list is left empty.
            string query = string.Format(" and sourcetype={0} and classid in ({1}) ", sourceType, string.Join(",", classids));
            return HouseFactory.GetListByPaging(query, 1, count, HouseSortField.hid.ToString(), true, ref totalcount);
        }

        /// <summary>
        /// 获得顶部出租房源
        /// </summary>
        public List<House> GetRentalHouses(int count, bool ispic)
        {
            int totalcount = 0;
            // sourcetype 1 is the rental type.
            string query = " and sourcetype=1";
            if (ispic)
                query += " and isphoto=1";

            return HouseFactory.GetListByPaging(query, 1, count, HouseSortField.hid.ToString(), true, ref totalcount);
        }

        public HouseStat HouseStatInfo
        {
            get { return _houseStat; }
            set { _houseStat = value; }
        }

        public HouseExpStat HouseExpStatInfo 
        {
            get { return _houseexpstat; }
            set { _houseexpstat = value; }
        }

        /// <summary>
        /// 获得指定记录行数的推荐经纪人
        /// </summary>
        /// <param name="count"></param>
        public List<Agent> GetAgents(int count)
        {
            int totalcount = 0;

            // Agents qualify when checked, with more than 3 sale and rental listings combined, an
            // account older than 3 days and a real name longer than one character. Newest updates
            // come first.
            string query = " and ischecked=1 and (sellcount+rentalcount) > 3 and DATEDIFF(day, datecreated, getdate()) > 3 and len(realname) > 1 ";
            return AgentFactory.GetListByPaging(query, AgentSortField.dateupdated.ToString(), 1, count, ref totalcount);
        }
        /// <summary>
        /// 获得指定记录行数的已认证的推荐经纪人
        /// </summary>
        /// <param name="count"></param>
        public List<Agent> GetAuthenticatedAgents(int count)
        {
            int totalcount = 0;
            // The authenticated version drops the activity, age and name limits and adds
            // isauthenticated=1.
            string query = " and ischecked=1 and isauthenticated=1 ";
            return AgentFactory.GetListByPaging(query, AgentSortField.dateupdated.ToString(), 1, count, ref totalcount);
        }


        /// <summary>
        /// 返回会员头像
        /// </summary>
        /// <param name="uid"></param>
        public string  GetMemberAvatar(int uid)
        {
            Member m = MemberFactory.GetMemberByUid(uid);
            // Only an empty string triggers the fallback image. Any other value is returned as
            // stored.
            if (m.avatar == string.Empty)
                return "nophoto.gif";
            return m.avatar;
        }

        /// <summary>
        /// 获得flashplayer的参数
        /// </summary>
        public string HomeFlashVarStr
        {
            get
            {
                // The separator starts empty and becomes "|" after the first link, so values are
                // joined with no leading bar, for example "a.jpg|b.jpg" for two links.
                string separator = string.Empty;
                string pics = string.Empty;
                string links = string.Empty;
                string texts = string.Empty;

                // At most 5 links feed the player.
                List<FlashLink> flashlinks = FlashLinkFactory.GetTopFlashLink(5);
                foreach (FlashLink fl in flashlinks)
                {
                    pics = pics + separator + fl.includepic;
                    links = links + separator + fl.linkurl;
                    texts = texts + separator + fl.title;
                    separator = "|";
                }

                // The result is three JavaScript assignments. Each joined value is placed inside
                // single quotes exactly as built.
                return string.Format("var pics='{0}';var links='{1}';var texts='{2}';", pics, links, texts);
            }
        }
    }
}
