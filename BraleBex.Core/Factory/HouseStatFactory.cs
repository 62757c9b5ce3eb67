/*
 * Counts listings and computes average prices by running separate scalar SQL queries against
 * hf_houses and hf_requesthouses through Database.ExecuteScalar, filling one property of a new
 * HouseStat or HouseExpStat per query. Each method runs its queries in a fixed order inside one
 * try block with an empty catch. If any query fails, that property and every later one keep their
 * default values, the earlier ones keep what they read, and the partly filled object is still
 * returned. Nothing is cached, so GetHouseStat costs ten database round trips per call and
 * GetHouseExpStat costs nine.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BraleBex.Core.Common;
using BraleBex.Core.Model;

namespace BraleBex.Core.Factory
{
    /// <summary>
    /// 房屋统计类
    /// </summary>
    public class HouseStatFactory
    {
        /// <summary>
        /// Always returns an object, even when the database cannot be reached; callers cannot tell
        /// a failed count from a real one.
        /// </summary>
        public static HouseStat GetHouseStat()
        {
            HouseStat stat = new HouseStat();
            try
            {
                // Yesterday means the calendar day on the web server's clock, matched by year,
                // month and day.
                DateTime dt = DateTime.Now.AddDays(-1);
                // Year, month and day are taken from dt after AddDays(-1), so on the first of a
                // month both the month and the day roll back, and on the first of January the year
                // does too.
                string sql = string.Format(@"select count(*) from hf_houses where year(dateupdated) = {0} and month(dateupdated) = {1} and day(dateupdated) = {2}", dt.Year, dt.Month, dt.Day);
                // The (int) cast unboxes the scalar directly, so it relies on count(*) coming back
                // as an int; any other type throws here and ends the whole block.
                stat.YesterdayHouseCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

                // DATEDIFF counts day boundaries crossed on the database clock, so <= 7 covers
                // today plus the previous 7 calendar days.
                sql = "select count(*) from hf_houses where DATEDIFF(day,dateupdated,getdate()) <= 7";
                stat.WeekHouseCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

                // The same day-boundary rule as the week count applies, so this covers today plus
                // the 30 calendar days before it.
                sql = "select count(*) from hf_houses where DATEDIFF(day,dateupdated,getdate()) <= 30";
                stat.MonthHouseCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

                // No filter is applied, so this counts every row of every source type, including
                // types other than 1 and 2.
                sql = "select count(*) from hf_houses";
                stat.TotalHouseCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

                // sourcetype 1 counts as rental and 2 as sale; isagent splits personal listings
                // from agent listings.
                sql = "select count(*) from hf_houses where sourcetype=1 and isagent=0";
                stat.PersonRentalHouseCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

                sql = "select count(*) from hf_houses where sourcetype=2 and isagent=0";
                stat.PersonSellHouseCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

                sql = "select count(*) from hf_houses where sourcetype=1 and isagent=1";
                stat.AgentRentalHouseCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

                sql = "select count(*) from hf_houses where sourcetype=2 and isagent=1";
                stat.AgentSellHouseCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

                // Only requesttype 1 and 2 are counted, into HiringHouseCount and BuyHouseCount;
                // rows with any other requesttype appear in neither.
                sql = "select count(*) from hf_requesthouses where requesttype=1";
                stat.HiringHouseCount = (int)Database.ExecuteScalar(CommandType.Text, sql);

                sql = "select count(*) from hf_requesthouses where requesttype=2";
                stat.BuyHouseCount = (int)Database.ExecuteScalar(CommandType.Text, sql);
            }
            catch
            {
            }

            return stat;
        }

        /// <summary>
        /// The same empty catch applies here, so a failed query leaves its property and all later
        /// ones at their defaults.
        /// </summary>
        public static HouseExpStat GetHouseExpStat()
        {
            HouseExpStat stat = new HouseExpStat();

            string sql = string.Empty;
            try
            {
                // This is an integer average when rentmoney is an integer column; no matching rows
                // (or an area sum of zero below) gives NULL, which isnull turns into 0.
                sql = @"select isnull(sum(rentmoney) / count(*), 0) from hf_houses where roomcount=1 and sourcetype=1 and rentmoney > 0";
                // Convert.ToInt32 accepts whatever numeric type the division returns, and it
                // rounds a decimal result to the nearest integer rather than truncating it.
                stat.RentalStatForOneRoom = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, sql));

                sql = @"select isnull(sum(rentmoney) / count(*), 0) from hf_houses where roomcount=2 and sourcetype=1 and rentmoney > 0";
                stat.RentalStatForTwoRoom = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, sql));

                sql = @"select isnull(sum(rentmoney) / count(*), 0) from hf_houses where roomcount=3 and sourcetype=1 and rentmoney > 0";
                stat.RentalStatForThreeRoom = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, sql));

                // Price per unit of area: sellmoney is in units of 10,000 yuan, so for example 50
                // and 100 give 50*10000/100 = 5000.
                sql = @"select isnull(sum(sellmoney)*10000 / nullif(sum(buildingarea), 0), 0) from hf_houses where sourcetype=2 and sellmoney > 0 and Datediff(Month,dateupdated,getdate()) <= 3";
                // Month windows count month boundaries, so <= 3 can reach back nearly four months.
                stat.SellStatForThreeMonth = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, sql));

                // The windows overlap: rows counted in the three-month figure are also counted
                // here and in the one-year figure.
                sql = @"select isnull(sum(sellmoney)*10000 / nullif(sum(buildingarea), 0), 0) from hf_houses where sourcetype=2 and sellmoney > 0 and Datediff(Month,dateupdated,getdate()) <= 6";
                stat.SellStatForSixMonth = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, sql));

                sql = @"select isnull(sum(sellmoney)*10000 / nullif(sum(buildingarea), 0), 0) from hf_houses where sourcetype=2 and sellmoney > 0 and Datediff(Month,dateupdated,getdate()) <= 12";
                stat.SellStatForOneYear = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, sql));

                // These class-based ratios have no date limit and use fixed classid lists, so
                // adding a class to a group means editing the list in this SQL text.
                sql = @"select isnull(sum(sellmoney)*10000 / nullif(sum(buildingarea), 0), 0) from hf_houses where sourcetype=2 and sellmoney > 0 and classid in (1,3,4,13,7)";
                stat.ZhuzhaiStat = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, sql));

                sql = @"select isnull(sum(sellmoney)*10000 / nullif(sum(buildingarea), 0), 0) from hf_houses where sourcetype=2 and sellmoney > 0 and classid in (5,8,9)";
                stat.ShangpuStat = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, sql));

                sql = @"select isnull(sum(sellmoney)*10000 / nullif(sum(buildingarea), 0), 0) from hf_houses where sourcetype=2 and sellmoney > 0 and classid=6";
                stat.BieshuStat = Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, sql));
            }
            catch
            {
            }

            return stat;
        }
    }
}
