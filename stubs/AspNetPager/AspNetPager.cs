// Stand-in for the third-party pager control Wuqi.Webdiyer.AspNetPager: only the members the pages use.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);

    public class PageChangedEventArgs : EventArgs
    {
        private readonly int _newPageIndex;
        public PageChangedEventArgs(int newPageIndex) { _newPageIndex = newPageIndex; }
        public int NewPageIndex { get { return _newPageIndex; } }
    }

    /// <summary>
    /// Pager whose links post back to itself; CurrentPageIndex (from 1), PageSize and RecordCount live in ViewState.
    /// </summary>
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        private const int NumericButtonCount = 10;

        public event PageChangedEventHandler PageChanged;

        public AspNetPager() : base(HtmlTextWriterTag.Div) { }

        /// <summary>Current page, from 1; kept between 1 and PageCount when read.</summary>
        public int CurrentPageIndex
        {
            get
            {
                object o = ViewState["CurrentPageIndex"];
                int index = o == null ? 1 : (int)o;
                return index < 1 ? 1 : (index > PageCount ? PageCount : index);
            }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int PageSize
        {
            get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
            set { ViewState["PageSize"] = value; }
        }

        public int RecordCount
        {
            get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
            set { ViewState["RecordCount"] = value; }
        }

        /// <summary>Number of pages for RecordCount and PageSize, at least 1.</summary>
        public int PageCount
        {
            get
            {
                int size = PageSize < 1 ? 1 : PageSize;
                int count = (RecordCount + size - 1) / size;
                return count < 1 ? 1 : count;
            }
        }

        /// <summary>Text (may hold HTML) rendered as given before the page links.</summary>
        public string CustomInfoText
        {
            get { return (string)ViewState["CustomInfoText"] ?? string.Empty; }
            set { ViewState["CustomInfoText"] = value; }
        }

        protected virtual void OnPageChanged(PageChangedEventArgs e)
        {
            if (PageChanged != null) PageChanged(this, e);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int index;
            if (!int.TryParse(eventArgument, out index)) return;
            CurrentPageIndex = index;
            OnPageChanged(new PageChangedEventArgs(index));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int current = CurrentPageIndex, count = PageCount;
            if (CustomInfoText.Length > 0)
            {
                writer.Write("<span>");
                writer.Write(CustomInfoText);
                writer.Write("</span> ");
            }
            int first = Math.Max(1, current - NumericButtonCount / 2);
            int last = Math.Min(count, first + NumericButtonCount - 1);
            first = Math.Max(1, last - NumericButtonCount + 1);
            RenderLink(writer, "首页", 1, current > 1);
            RenderLink(writer, "上一页", current - 1, current > 1);
            for (int i = first; i <= last; i++)
            {
                if (i == current) writer.Write("<b>" + i + "</b> ");
                else RenderLink(writer, i.ToString(), i, true);
            }
            RenderLink(writer, "下一页", current + 1, current < count);
            RenderLink(writer, "尾页", count, current < count);
        }

        private void RenderLink(HtmlTextWriter writer, string text, int index, bool enabled)
        {
            if (enabled && Page != null)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, index.ToString()));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(text);
                writer.RenderEndTag();
            }
            else
            {
                writer.Write(text);
            }
            writer.Write(" ");
        }
    }
}
