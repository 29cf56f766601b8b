// Stand-in for the FCKeditor rich text editor (FredCK.FCKeditorV2): a plain textarea whose text posts back.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

namespace FredCK.FCKeditorV2
{
    public class FCKeditor : Control, IPostBackDataHandler
    {
        public string Value
        {
            get { return (string)ViewState["Value"] ?? ""; }
            set { ViewState["Value"] = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            Value = postCollection[UniqueID] ?? "";
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<textarea name=\"{0}\" id=\"{1}\" rows=\"20\" cols=\"80\">\n", UniqueID, ClientID);
            HttpUtility.HtmlEncode(Value, writer);
            writer.Write("</textarea>");
        }
    }
}
