/*
 * Unit tests for helpers that need no database or web server: hashing, pager HTML, price bands,
 * UBB and HTML conversion, thumbnails, member role flags and CREATE TABLE text. Each test calls
 * one helper or constructor with fixed input and checks either the exact output or a distinctive
 * fragment of it. Only the thumbnail test touches disk, in a temporary folder that it creates and
 * then removes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using BraleBex.Core.Business;
using BraleBex.Core.Common;
using Xunit;

namespace BraleBex.Tests
{
    public class CoreTests
    {
        [Fact]
        public void MD5IsLowerCaseHexOfUtf8()
        {
            // The expected digest is 32 lowercase hex characters. A non-ASCII input must give the
            // same length, so multi-byte characters hash without failing.
            Assert.Equal("7fef6171469e80d32c0559f88b377245", Utils.MD5("admin888"));
            Assert.Equal(32, Utils.MD5("中文").Length);
        }

        [Fact]
        public void BuildPagerLinksOtherPagesAndMarksTheCurrentOne()
        {
            // 45 items at 10 per page round up to 5 pages. Page 2 is current, and "{0}" in the URL
            // is replaced by each page number.
            string html = Utils.BuildPager(45, 10, 2, "list.aspx?p={0}");
            Assert.Contains("第2/5页", html);
            // The next-page link points at page 3, one past the current page.
            Assert.Contains("<a href=\"list.aspx?p=3\">下一页</a>", html);
            // The current page is rendered as a plain span rather than as a link.
            Assert.Contains("<span>2</span>", html);
            // No link goes beyond the last of the 5 pages, so no sixth page appears.
            Assert.DoesNotContain("p=6", html);
        }

        [Fact]
        public void PriceRanksFindTheirBandsAndUnknownIsNull()
        {
            // Rental rank 4 spans 500 to 1000, and sale rank 6 starts at 200. A rank with no band
            // returns null rather than throwing.
            PriceRank rental = PriceRank.GetRentalRankDetail(4);
            Assert.Equal(500, rental.MinPrice);
            Assert.Equal(1000, rental.MaxPrice);
            Assert.Equal(200, PriceRank.GetSellRankDetail(6).MinPrice);
            Assert.Null(PriceRank.GetSellRankDetail(99));
        }

        [Fact]
        public void UBBBecomesHtmlAndUnknownTagsAndMarkupAreRemoved()
        {
            string html = UBBHelper.UBBToHTMLAndRemoveUBB("[b]好房[/b] [url=http://a.example/]链接[/url]\n[foo]x[/foo]<script>");
            // Known tags become HTML, and the link opens in a new window. The newline becomes a
            // break, the unknown tag is dropped but its text kept, and the angle brackets are
            // encoded so no script tag survives.
            Assert.Equal("<b>好房</b> <a href=\"http://a.example/\" target=\"_blank\">链接</a><br />x&lt;script&gt;", html);
        }

        [Fact]
        public void Html2TextStripsTagsAndDecodesEntities()
        {
            // With false, a break becomes a space, the entity decodes to "&", and the script
            // element vanishes with its content. With true, the break becomes a newline.
            Assert.Equal("三室 两厅&", HtmlHelper.Html2Text("<b>三室</b><br/>两厅&amp;<script>alert(1)</script>", false));
            Assert.Equal("a\nb", HtmlHelper.Html2Text("a<br>b", true));
        }

        [Fact]
        public void ThumbnailWritesAResizedImage()
        {
            // A fresh random folder under the temp path keeps repeated runs from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "a.png"), thumb = Path.Combine(dir, "a_100x75.jpg");
            // The 400 by 300 source has the same 4:3 shape as the 100 by 75 target, so both sides
            // can be checked exactly.
            using (Bitmap bmp = new Bitmap(400, 300)) bmp.Save(source);
            new Thumbnail(source, thumb, 100, 75, 1).Make();
            using (Image img = Image.FromFile(thumb))
            {
                Assert.Equal(100, img.Width);
                Assert.Equal(75, img.Height);
            }
            // The image has already been disposed, so the recursive delete removes both files
            // along with the folder.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LoginMemberRolesFollowUserType()
        {
            // The third constructor argument is the user type: 9 administrator, 1 person, 2 agent,
            // 3 broker. Type 5 sets no flag, and a broker is not counted as any other role.
            Assert.True(new LoginMember(1, "a", 9).IsAdministrator);
            Assert.True(new LoginMember(1, "a", 1).IsPerson);
            Assert.True(new LoginMember(1, "a", 2).IsAgent);
            LoginMember broker = new LoginMember(1, "a", 3);
            Assert.True(broker.IsBroker && !broker.IsAgent && !broker.IsPerson && !broker.IsAdministrator);
            LoginMember other = new LoginMember(1, "a", 5);
            Assert.False(other.IsAdministrator || other.IsPerson || other.IsAgent || other.IsBroker);
        }

        [Fact]
        public void BuildCreateTableSQLWritesEveryColumnWithItsTypeAndKey()
        {
            // There is one column per kind of definition: an identity primary key, a nullable
            // varchar with a length, a decimal with precision and scale, and two plain types that
            // default to NOT NULL.
            List<ColumnInfo> cols = new List<ColumnInfo>
            {
                new ColumnInfo { Name = "hid", Type = "int", IsIdentity = true, IsPK = true },
                new ColumnInfo { Name = "title", Type = "varchar", Length = "50", IsNull = true },
                new ColumnInfo { Name = "sellmoney", Type = "decimal", Precision = "18", Scale = "2" },
                new ColumnInfo { Name = "iscommend", Type = "bit" },
                new ColumnInfo { Name = "datecreated", Type = "datetime" },
            };
            string sql = DBHelper.BuildCreateTableSQL(cols, "[hf_test]");
            // The identity column carries its seed, step and primary key inline, and each entry
            // starts on its own line after the opening parenthesis or a comma.
            Assert.StartsWith("CREATE TABLE [hf_test]\r\n(\r\n[hid] int IDENTITY (1, 1) NOT NULL primary key,", sql);
            // Two spaces separate the type from the nullability, and a nullable column reads NULL
            // instead of NOT NULL.
            Assert.Contains(",\r\n[title] varchar(50)  NULL ", sql);
            Assert.Contains("[sellmoney] decimal(18,2)  NOT NULL", sql);
            Assert.Contains("[iscommend] bit  NOT NULL", sql);
            Assert.Contains("[datecreated] datetime  NOT NULL", sql);
            // a column of a type with no case adds neither entry nor comma; bigint has its case
            sql = DBHelper.BuildCreateTableSQL(new List<ColumnInfo> { new ColumnInfo { Name = "v", Type = "sql_variant" }, new ColumnInfo { Name = "id", Type = "bigint" } }, "[t]");
            // With the first column skipped, the statement holds only the bigint entry, followed
            // by a trailing space and the closing line.
            Assert.Equal("CREATE TABLE [t]\r\n(\r\n[id] bigint  NOT NULL \r\n)", sql);
        }
    }
}
