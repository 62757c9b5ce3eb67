/*
 * Requests each of the six pages under /about as an anonymous visitor and checks that it answers
 * 200 with the page title followed by the site name, the header, nav and footer elements, and no
 * 进入后台 back-end entry text.
 */
using BraleBex.Tests.Support;
using Xunit;

namespace BraleBex.Tests
{
    public class AboutPagesTests
    {
        [Theory]
        [InlineData("about", "关于我们"), InlineData("adservices", "广告服务"), InlineData("announce", "免责声明")]
        [InlineData("contact", "联系我们"), InlineData("feedback", "意见反馈"), InlineData("friendlink", "友情链接")]
        public void AboutPageShowsItsHeaderNavAndFooter(string page, string title)
        {
            WebSession web = new WebSession();
            string html = web.Get("/about/" + page + ".aspx");
            Assert.Equal(200, web.Status);
            Assert.Contains(title + " - BraleBex", html);
            Assert.Contains("id=\"aboutheader\"", html);
            Assert.Contains("id=\"aboutnav\"", html);
            Assert.Contains("id=\"footer\"", html);
            Assert.DoesNotContain("进入后台", html);
        }
    }
}
