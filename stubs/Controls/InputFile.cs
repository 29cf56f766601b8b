// Stand-in for NeatUpload's InputFile (Brettle.Web.NeatUpload): a plain file input read from Request.Files.
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Brettle.Web.NeatUpload
{
    public enum MoveToOptions { None, Overwrite }

    public class InputFile : WebControl
    {
        private HttpPostedFile PostedFile
        {
            get { return Page.Request.Files[UniqueID]; }
        }

        public string FileName
        {
            get { HttpPostedFile file = PostedFile; return file == null ? "" : Path.GetFileName(file.FileName); }
        }

        public int ContentLength
        {
            get { HttpPostedFile file = PostedFile; return file == null ? 0 : file.ContentLength; }
        }

        public void MoveTo(string path, MoveToOptions opts)
        {
            if (opts != MoveToOptions.Overwrite && File.Exists(path))
                throw new IOException("文件已存在：" + path);
            PostedFile.SaveAs(path);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.Form.Enctype = "multipart/form-data";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"file\" name=\"{0}\" id=\"{1}\"{2} />", UniqueID, ClientID, Enabled ? "" : " disabled=\"disabled\"");
        }
    }
}
