/*
 * Public page showing the photos of one new-house project. On the first GET it reads "hid", loads
 * the project and redirects to the home page when none is found. It then loads all the project's
 * photos into two properties that the markup reads. On a postback both properties stay null.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Core.Common;
using System.Collections.Generic;

namespace BraleBex.Web.newhouse
{
    public partial class photo : System.Web.UI.Page
    {
        private NewHouse _NewHouseInfo = null;
        /// <summary>
        /// Null until the first GET loads the photos.
        /// </summary>
        private List<NewHousePhoto> _NewHousePhotoList = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // A missing or non-integer "hid" gives 0.
                int hid = HYRequest.GetInt("hid", 0);
                NewHouse newHouse = NewHouseFactory.GetNewHouseByHid(hid);
                // Redirect ends the response by default, so the assignments below run only for a
                // found project.
                if (newHouse == null) Response.Redirect("/");
                this.NewHouseInfo = newHouse;
                this.NewHousePhotoList = NewHousePhotoFactory.GetAllByHid(hid);
            }
        }

        public NewHouse NewHouseInfo
        {
            get
            {
                return _NewHouseInfo;
            }
            set
            {
                _NewHouseInfo = value;
            }
        }

        public List<NewHousePhoto> NewHousePhotoList
        {
            get
            {
                return _NewHousePhotoList;
            }
            set
            {
                _NewHousePhotoList = value;
            }
        }
    }
}
