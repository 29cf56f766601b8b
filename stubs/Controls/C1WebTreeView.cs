// Stand-in for ComponentOne's tree view (C1.Web.Command): items as nested lists of links.
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace C1.Web.Command
{
    public class C1WebTreeViewItemCollection : List<C1WebTreeViewItem>
    {
    }

    public class C1WebTreeViewGroup
    {
        private C1WebTreeViewItemCollection items = new C1WebTreeViewItemCollection();

        public C1WebTreeViewItemCollection Items
        {
            get { return items; }
        }
    }

    public class C1WebTreeViewItem
    {
        private C1WebTreeViewGroup childGroup;

        public C1WebTreeViewItem()
        {
        }

        public C1WebTreeViewItem(string text, string navigateUrl)
        {
            Text = text;
            NavigateUrl = navigateUrl;
        }

        public string Text { get; set; }
        public string NavigateUrl { get; set; }

        public C1WebTreeViewGroup ChildGroup
        {
            get { CreateChildGroup(); return childGroup; }
        }

        public void CreateChildGroup()
        {
            if (childGroup == null)
                childGroup = new C1WebTreeViewGroup();
        }
    }

    [ParseChildren(true)]
    public class C1WebTreeView : WebControl
    {
        private C1WebTreeViewItemCollection items = new C1WebTreeViewItemCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public C1WebTreeViewItemCollection Items
        {
            get { return items; }
        }

        public string Target { get; set; }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RenderItems(writer, items);
        }

        private void RenderItems(HtmlTextWriter writer, C1WebTreeViewItemCollection list)
        {
            writer.Write("<ul>");
            foreach (C1WebTreeViewItem item in list)
            {
                writer.Write("<li>");
                if (string.IsNullOrEmpty(item.NavigateUrl))
                    writer.WriteEncodedText(item.Text);
                else
                {
                    writer.Write("<a href=\"{0}\"", System.Web.HttpUtility.HtmlAttributeEncode(item.NavigateUrl));
                    if (!string.IsNullOrEmpty(Target))
                        writer.Write(" target=\"{0}\"", Target);
                    writer.Write(">");
                    writer.WriteEncodedText(item.Text);
                    writer.Write("</a>");
                }
                if (item.ChildGroup.Items.Count > 0)
                    RenderItems(writer, item.ChildGroup.Items);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }
    }
}
