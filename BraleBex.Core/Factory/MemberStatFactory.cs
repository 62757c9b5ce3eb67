/*
 * Builds a MemberStat summary for one user by running five separate count queries, each stored in
 * its own property. Houses are split by sourcetype 1 and 2, and requests by requesttype 1 and 2.
 * The last count covers houses whose dateupdated falls in the current calendar month.
 */
using System;
using BraleBex.Core.Model;
using System.Data;

namespace BraleBex.Core.Factory
{
    public class MemberStatFactory
    {
        public static MemberStat GetMemberStat(int uid)
        {
            MemberStat ms = new MemberStat();
            string strSql = "select count(*) from hf_houses where sourcetype=1 and uid=" + uid;
            // count(*) yields an int, so the cast unboxes the scalar directly.
            ms.RentalHouseCount = (int)Database.ExecuteScalar(CommandType.Text, strSql);

            strSql = "select count(*) from hf_houses where sourcetype=2 and uid=" + uid;
            ms.SellHouseCount = (int)Database.ExecuteScalar(CommandType.Text, strSql);

            strSql = "select count(*) from hf_requesthouses where requesttype=1 and uid=" + uid;
            ms.HiringHouseCount = (int)Database.ExecuteScalar(CommandType.Text, strSql);

            strSql = "select count(*) from hf_requesthouses where requesttype=2 and uid=" + uid;
            ms.BuyHouseCount = (int)Database.ExecuteScalar(CommandType.Text, strSql);

            // Year and month come from the server's local clock. A call made in month 3 matches
            // every house updated on any day of month 3 of that year.
            DateTime now = DateTime.Now;
            strSql = string.Format("select count(*) from hf_houses where year(dateupdated) = {0} and month(dateupdated) = {1} and uid={2}", now.Year, now.Month, uid);
            ms.MonthHouseCount = (int)Database.ExecuteScalar(CommandType.Text, strSql);

            return ms;
        }
    }
}
