/*
 * Integration tests that run the data-access factories and the Database parameter helpers against
 * the SQL Server database named by the BraleBex connection string. Rows are written through the
 * factories and read back either through them or through the Db support helpers. NewHouse supplies
 * a fully populated House, so each test only varies the owner, source type and title.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using BraleBex.Core;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;
using BraleBex.Tests.Support;
using Xunit;

namespace BraleBex.Tests
{
    /// <summary>The factories through Database against the SQL Server stand-in.</summary>
    public class FactoryTests
    {
        /// <summary>
        /// Every string field is set, with empty strings where the value does not matter. The
        /// creation time is fixed so the round trip can be compared to the second.
        /// </summary>
        public static House NewHouse(int uid, int sourcetype, string title)
        {
            return new House
            {
                areaid = 5, areaname = "市区", classid = 1, houseclass = "住宅", title = title, detail = "南北通透，近地铁。",
                address = "人民路1号", roomcount = 3, hallcount = 2, toiletcount = 1, buildingarea = 120, rentmoney = 1500,
                sellmoney = 85.5m, linkman = "张先生", linktel = "13800000000", sourcetype = sourcetype, uid = uid,
                datecreated = new DateTime(2026, 3, 4, 5, 6, 7), dateupdated = DateTime.Now, iscommend = true,
                internalno = "", zone = "", decorate = "精装", furnishings = "", orientation = "南", maplnglat = "", coverphoto = "", videourl = ""
            };
        }

        [Fact]
        public void AddedHouseGetsItsIdAndReadsBackAsWritten()
        {
            string title = Db.Unique("三室两厅");
            // AddHouse returns the new identity value, which is positive for a real insert.
            int hid = HouseFactory.AddHouse(NewHouse(0, 2, title));
            Assert.True(hid > 0);
            House house = HouseFactory.GetHouseByHid(hid);
            Assert.Equal(title, house.title);
            Assert.Equal("南北通透，近地铁。", house.detail);
            Assert.Equal(85.5m, house.sellmoney);
            Assert.True(house.iscommend);
            // NewHouse never sets isagent, so it must read back as false.
            Assert.False(house.isagent);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), house.datecreated);
        }

        [Fact]
        public void GetListByPagingPagesTheMatchingRowsAndCountsThemAll()
        {
            // A random owner id between 100000 and 899999 keeps this test's three rows apart from
            // rows left by earlier runs.
            int uid = new Random().Next(100000, 900000);
            for (int i = 0; i < 3; i++) HouseFactory.AddHouse(NewHouse(uid, 1, "house " + i));
            int total = 0;
            // The where fragment starts with " and " because it is appended to a condition. Page 2
            // at size 2 over 3 matches holds one row, while total is set to all 3 matches.
            List<House> page2 = HouseFactory.GetListByPaging(" and uid=" + uid, 2, 2, ref total);
            Assert.Equal(3, total);
            Assert.Single(page2);
            // Sorting by hid with false returns page 1 in insertion order, so the first two titles
            // come back.
            List<House> byHid = HouseFactory.GetListByPaging(" and uid=" + uid, 1, 2, "hid", false, ref total);
            Assert.Equal(new[] { "house 0", "house 1" }, byHid.ConvertAll(h => h.title).ToArray());
        }

        [Fact]
        public void OutputParameterAndRolledBackTransaction()
        {
            string name = Db.Unique("回滚");
            // The test opens its own connection so the insert can run inside a transaction that is
            // later rolled back.
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["BraleBex"].ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                // The batch inserts a row and copies @@identity into the output parameter, which
                // becomes readable after ExecuteNonQuery.
                SqlCommand cmd = new SqlCommand("insert into [hf_areas] ([name]) values (@name);select @id=@@identity", conn, tran);
                cmd.Parameters.Add(Database.MakeInParam("@name", SqlDbType.VarChar, 50, name));
                SqlParameter id = cmd.Parameters.Add(Database.MakeOutParam("@id", SqlDbType.Int, 4));
                cmd.ExecuteNonQuery();
                // The output value is positive even though the row is about to be undone.
                Assert.True((int)id.Value > 0);
                tran.Rollback();
            }
            // After the rollback, no row with this name exists.
            Assert.Equal(0, Db.Int("select count(*) from hf_areas where name=@p0", name));
        }
    }
}
