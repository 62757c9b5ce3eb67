/*
 * Deletes a house by first removing the image and thumbnail files of each of its photos from disk,
 * then deleting the house record through HouseFactory.
 */
using System.IO;
using System.Web;
using System.Data.SqlClient;
using System.Collections.Generic;

using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Core.Business
{
    public class HouseBLL
    {
        #region 列表操作

        /// <summary>
        /// 删除房屋
        /// </summary>
        /// <param name="hid"></param>
        /// <returns></returns>
        public static void DeleteHouse(int hid)
        {
            List<HousePhoto> photos = HousePhotoFactory.GetHousePhotosByHid(hid);
            foreach (HousePhoto photo in photos)
            {
                // MapPath needs the current HTTP request, and any exception from a file delete
                // ends the method before the house record is removed.
                File.Delete(HttpContext.Current.Server.MapPath(photo.fullpath));
                File.Delete(HttpContext.Current.Server.MapPath(photo.thumbfullpath));
            }
            HouseFactory.DeleteHouse(hid);
        }

        #endregion
    }
}
