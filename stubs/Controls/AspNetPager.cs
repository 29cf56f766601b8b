// Stand-in for the AspNetPager control (Wuqi.Webdiyer): page links that post back and raise PageChanged.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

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

        public int CurrentPageIndex
        {
            get { object o = ViewState["CurrentPageIndex"]; return o == null ? 1 : (int)o; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            CurrentPageIndex = int.Parse(eventArgument);
            if (PageChanged != null)
                PageChanged(this, EventArgs.Empty);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int count = Math.Max(1, (RecordCount + PageSize - 1) / PageSize);
            int index = CurrentPageIndex;
            Link(writer, "首页", 1, index > 1);
            Link(writer, "上一页", index - 1, index > 1);
            for (int i = 1; i <= count; i++)
                Link(writer, i.ToString(), i, i != index);
            Link(writer, "下一页", index + 1, index < count);
            Link(writer, "尾页", count, index < count);
        }

        private void Link(HtmlTextWriter writer, string text, int page, bool active)
        {
            if (active)
                writer.Write("<a href=\"{0}\">{1}</a> ", Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString()), text);
            else
                writer.Write(text + " ");
        }
    }
}
