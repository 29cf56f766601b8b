/*
 * Exercises the user side of the running site through Site: login and deactivation, frames and
 * menu, the welcome page, notices, upload, the user's own videos, editing and logout. Names start
 * with a letter and DateTime.Now.Ticks, so every run makes fresh users and videos. Some tests
 * check or change files in the site's Files folder directly, so the site must serve from the
 * source tree on this machine. Settings changed for a test are set back in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Xunit;

public class UserTests
{
    /// <summary>
    /// Goes four folders up from the test binaries to the source tree's Files folder, where
    /// uploaded videos and thumbnails are checked on disk.
    /// </summary>
    static readonly string Files = Path.Combine(AppContext.BaseDirectory, "../../../../src/SchoolVOD/Files/");

    // A new user with videos p1, p2, ... tagged p标签, on MyVideo.aspx once ffmpeg has made every thumbnail.
    static Site Videos(string letter, int count, out string p, out string[] files)
    {
        // p is the user name, the prefix of the video names p1, p2 and the prefix of their shared
        // tag.
        p = letter + DateTime.Now.Ticks;
        var site = Site.User(p);
        for (int i = 1; i <= count; i++)
            Assert.Contains("恭喜：视频成功上传！", site.UploadVideo(p + i, p + "标签"));
        // Fetches MyVideo.aspx up to 20 times, 500 ms apart (about 10 s), until it shows as many
        // thumbnails as videos; Html keeps the last page, and the count check below fails if they
        // never all appear.
        for (int i = 0; i < 20 && Thumbs(site.Get("MyVideo.aspx")).Length < count; i++)
            Thread.Sleep(500);
        files = Thumbs(site.Html);
        Assert.Equal(count, files.Length);
        return site;
    }

    static string[] Thumbs(string html)
    {
        // Captures the three number parts between "../Files/" and ".jpg" in page order; the Upload
        // test checks that the first two are the year and the month.
        return Regex.Matches(html, "\\.\\./Files/(\\d+/\\d+/\\d+)\\.jpg").Select(m => m.Groups[1].Value).ToArray();
    }

    static void Notice(Site admin, string title)
    {
        admin.Get("Admin_Affiche_Add.aspx");
        // The content carries bold markup, which the Notices test expects the view page to show as
        // HTML.
        Assert.Contains("恭喜：添加公告成功！", admin.Post("btnOK", "Title=" + title, "Editor=<b>" + title + "内容</b>"));
    }

    [Fact]
    public void Login()
    {
        var site = new Site();
        Assert.Contains("用户登录", site.Get(""));
        Assert.Contains("错误提示：请输入用户名称！", site.Post("btnOK", "UserName=", "Password=1"));
        string p = "L" + DateTime.Now.Ticks;
        Assert.Contains("错误提示：用户名称错误！", site.Post("btnOK", "UserName=" + p, "Password=1"));
        var user = Site.User(p);
        Assert.EndsWith("/User/Main.aspx", user.Url.AbsolutePath);
        Assert.Contains("src=\"Welcome.aspx\"", user.Html);
        // Reuses the session that holds the last error page, whose form is posted with the wrong
        // password for a user that now exists.
        Assert.Contains("错误提示：用户密码错误！", site.Post("btnOK", "UserName=" + p, "Password=654321"));
        // the admin deactivates the user: Edit in the user's row, then Update
        var admin = Site.Admin();
        admin.Get("Admin_User.aspx");
        // Finds the Edit$n argument of the row whose cell holds p; Singleline lets ".*?" cross
        // line breaks between the cell and the link.
        admin.PostEvent("GridViewUser", Regex.Match(admin.Html, "<td>" + p + "</td>.*?(Edit\\$\\d+)", RegexOptions.Singleline).Groups[1].Value);
        // Posts the first postback link whose target holds "$ctl00", which the test relies on
        // being Update in the edited row, with the row's Active field set to 0.
        admin.PostEvent(admin.Target("\\$ctl00"), "", Regex.Match(admin.Html, "name=\"([^\"]*Active)\"").Groups[1].Value + "=0");
        Assert.Contains("错误提示：该用户尚未激活！", site.Post("btnOK", "UserName=" + p, "Password=123456"));
    }

    [Fact]
    public void Frames()
    {
        string p = "F" + DateTime.Now.Ticks;
        var admin = Site.Admin();
        // Adds two classes and two subjects named with p, so the menu must list all four as links
        // that open in the main frame.
        foreach (var n in new[] { "甲", "乙" })
        {
            admin.Get("Admin_Class.aspx");
            admin.Post("btnAdd", "ClassName=" + p + "类" + n);
            admin.Get("Admin_Subject.aspx");
            admin.Post("btnAdd", "SubjectName=" + p + "科" + n);
        }
        var site = Site.User(p);
        foreach (var frame in new[] { "Top", "Menu", "Welcome", "Bottom" })
            Assert.Contains("src=\"" + frame + ".aspx\"", site.Html);
        site.Get("Menu.aspx");
        foreach (var n in new[] { "甲", "乙" })
        {
            Assert.Matches("href=\"Class.aspx\\?ID=\\d+&amp;Name=" + p + "类" + n + "\" target=\"main\"", site.Html);
            Assert.Matches("href=\"Subject.aspx\\?ID=\\d+&amp;Name=" + p + "科" + n + "\" target=\"main\"", site.Html);
        }
        foreach (var page in new[] { "Welcome", "New", "Commend", "ClassVideo", "Search", "Upload", "MyVideo", "MyFavorite", "Affiche", "Exit" })
            Assert.Contains("href=\"" + page + ".aspx\" target=\"main\"", site.Html);
        Assert.Matches("<span id=\"lblCopyright\">[^<]+</span>", site.Get("Bottom.aspx"));
        Assert.Contains("href=\"Develop.aspx\"", site.Get("Top.aspx"));
        Assert.Contains("开发信息", site.Get("Develop.aspx"));
    }

    [Fact]
    public void Welcome()
    {
        var site = Videos("W", 2, out string p, out _);
        // The first play link on MyVideo.aspx; the player parameters checked below expect it to be
        // p2, the newest video, which the admin then recommends.
        string id = Regex.Match(site.Html, "VideoPlay.aspx\\?ID=(\\d+)").Groups[1].Value;
        var admin = Site.Admin();
        admin.Get("Admin_Video_Edit.aspx?ID=" + id);
        admin.Post("btnOK", "Commend=1");
        Notice(admin, p + "公告甲");
        Notice(admin, p + "公告乙");
        site.Get("Welcome.aspx");
        Assert.Contains("欢迎您：" + p + "（学生" + p + "）", site.Html);
        // Two uploads, and one login because Site.User logs in once.
        Assert.Contains("上传视频：2 个，登录次数：1 次", site.Html);
        Assert.Matches("视频总数：[1-9]\\d*，推荐视频：[1-9]\\d*，用户总数：[1-9]", site.Html);
        Assert.Matches("View.aspx\\?ID=\\d+\">" + p + "公告甲", site.Html);
        Assert.Matches("View.aspx\\?ID=\\d+\">" + p + "公告乙", site.Html);
        Assert.Contains("VideoPlay.aspx?ID=" + id + "\"", site.Html);
        // Only p2 may appear as link text; p1 may still appear in the player's title list, where
        // it is followed by "|" and not "</a>".
        Assert.Contains(p + "2</a>", site.Html);
        Assert.DoesNotContain(p + "1</a>", site.Html);
        // The player's first link must be the recommended video, and its titles must start with p2
        // then p1, separated by "|".
        Assert.Matches("bcastr_file=[^\"]*&bcastr_link=VideoPlay.aspx\\?ID=" + id + "\\|[^\"]*&bcastr_title=" + p + "2\\|" + p + "1\\|", site.Html);
        // HttpUtility.UrlEncode turns the Chinese tag into percent-encoded UTF-8, so the link must
        // carry the encoded form.
        Assert.Contains("VideoTag.aspx?Tag=" + HttpUtility.UrlEncode(p + "标签"), site.Html);
        Assert.Matches("User.aspx\\?ID=\\d+&amp;Name=" + p, site.Html);
    }

    [Fact]
    public void Notices()
    {
        string p = "A" + DateTime.Now.Ticks;
        var admin = Site.Admin();
        Notice(admin, p + "甲");
        Notice(admin, p + "乙");
        var site = Site.User(p);
        site.Get("Affiche.aspx");
        Assert.Contains(p + "甲", site.Html);
        string id = Regex.Match(site.Html, "View.aspx\\?ID=(\\d+)\">" + p + "乙").Groups[1].Value;
        site.Get("View.aspx?ID=" + id);
        // The content must come out with its bold markup, and the view page must not show the
        // other notice.
        Assert.Contains("<b>" + p + "乙内容</b>", site.Html);
        Assert.DoesNotContain(p + "甲", site.Html);
    }

    [Fact]
    public void Upload()
    {
        var site = Videos("U", 1, out string p, out string[] files);
        // Month and year are not zero-padded here: in May the path starts with the year followed
        // by "/5/".
        Assert.StartsWith(DateTime.Now.Year + "/" + DateTime.Now.Month + "/", files[0]);
        Assert.True(File.Exists(Files + files[0] + ".flv"));
        Assert.Contains(p + "1", site.Html);
        Assert.Contains(">" + p + "标签<", site.Html);
        site.Get("Upload.aspx");
        Assert.Contains("错误提示：视频文件格式不正确！", site.Upload("btnUpload", "InputFiletoUpload", "video.avi", new byte[10]));
        // Ten zero bytes named .avi are refused while the same bytes named .flv pass this step, so
        // only the extension decides at upload.
        Assert.Contains("视频文件成功上传", site.Upload("btnUpload", "InputFiletoUpload", "video.flv", new byte[10]));
        Assert.Contains("错误提示：视频名称不能为空！", site.Post("btnOK", "VideoName=", "VideoTag=" + p));
        // the month's folder can't be made: the upload fails and nothing can be saved
        string month = Files + DateTime.Now.Year + "/" + DateTime.Now.Month;
        // Moves the month folder aside and puts a plain file with its name in its place, so the
        // folder can't be made and the upload fails.
        Directory.Move(month, month + "_");
        File.WriteAllText(month, "");
        try
        {
            site.Get("Upload.aspx");
            Assert.Contains("错误信息：上传视频文件失败！", site.Upload("btnUpload", "InputFiletoUpload", "video.flv", new byte[10]));
            Assert.DoesNotContain("视频文件成功上传", site.Html);
            Assert.DoesNotContain("恭喜", site.Post("btnOK", "VideoName=" + p + "坏", "VideoTag=" + p));
        }
        finally { File.Delete(month); Directory.Move(month + "_", month); }
        var admin = Site.Admin();
        admin.Get("Admin_Config.aspx");
        // With VideoActive set to 0, new uploads need admin approval; the finally block sets it
        // back to 1 for the other tests.
        admin.Post("btnOK", "VideoActive=0");
        try { Assert.Contains("但还需经管理员审核通过", site.UploadVideo(p + "审", p)); }
        finally { admin.Get("Admin_Config.aspx"); admin.Post("btnOK", "VideoActive=1"); }
    }

    [Fact]
    public void MyVideos()
    {
        var site = Videos("M", 2, out string p, out string[] files);
        Assert.Contains("视频总数：<font color='red'>2</font>", site.Html);
        Assert.Contains(p + "1", site.Html);
        Assert.Contains(p + "2", site.Html);
        // The first edit link belongs to the newest video, p2, whose name must then fill the edit
        // form.
        site.PostEvent(site.Target("lnkEdit"));
        Assert.Contains("/User/VideoEdit.aspx?ID=", site.Url.ToString());
        Assert.Contains("value=\"" + p + "2\"", site.Html);
        site.Get("MyVideo.aspx");
        site.PostEvent(site.Target("lnkDelete"));
        Assert.DoesNotContain(p + "2", site.Html);
        Assert.Contains(p + "1", site.Html);
        // files[0] is p2's thumbnail, so deleting p2 must remove its .flv and .jpg while p1's
        // thumbnail stays.
        Assert.False(File.Exists(Files + files[0] + ".flv"));
        Assert.False(File.Exists(Files + files[0] + ".jpg"));
        Assert.True(File.Exists(Files + files[1] + ".jpg"));
    }

    [Fact]
    public void EditMyVideo()
    {
        var site = Videos("E", 1, out string p, out _);
        site.Get("VideoEdit.aspx?ID=" + Regex.Match(site.Html, "VideoPlay.aspx\\?ID=(\\d+)").Groups[1].Value);
        Assert.Contains("value=\"" + p + "标签\"", site.Html);
        Assert.Contains("错误提示：视频名称不能为空！", site.Post("btnOK", "VideoName="));
        Assert.Contains("恭喜：编辑视频成功！", site.Post("btnOK", "VideoName=" + p + "新", "VideoTag=" + p + "新标签"));
        // another user can't edit it through its ID
        var other = Site.User("O" + p);
        // Another user opens the same edit address; the post must fail with the error message, and
        // the owner's new name and tag must stay.
        other.Get(site.Url.PathAndQuery);
        Assert.Contains("抱歉：程序出现异常！", other.Post("btnOK", "VideoName=" + p + "他", "VideoTag=" + p + "他"));
        site.Get("MyVideo.aspx");
        Assert.Contains(p + "新</a>", site.Html);
        Assert.Contains(">" + p + "新标签<", site.Html);
    }

    [Fact]
    public void Exit()
    {
        var site = Site.User("X" + DateTime.Now.Ticks);
        var pages = new[] { "Affiche", "Class", "Commend", "MyFavorite", "MyVideo", "New", "Search", "Subject", "Upload", "User", "VideoEdit", "VideoTag" }
            .Select(page => site.Get(page + ".aspx?ID=0&Name=x&Tag=x")).ToArray();
        site.Get("Exit.aspx");
        // The cancel button must go back to the welcome page without logging out.
        site.Post("btnCancle");
        Assert.EndsWith("/User/Welcome.aspx", site.Url.AbsolutePath);
        site.Get("Exit.aspx");
        Assert.Contains("window.top.location='../'", site.Post("btnOK"));
        site.Get("MyVideo.aspx");
        Assert.EndsWith("/Login.aspx", site.Url.AbsolutePath);
        // a page left open and posted back after logging out goes to the login
        foreach (var html in pages)
        {
            site.Html = html;
            // After logout Url is the root /Login.aspx, so it is set to /User/ for each stale
            // form's relative action to resolve there.
            site.Url = new Uri(Site.Root + "User/");
            site.Post("btnOK");
            Assert.EndsWith("/Login.aspx", site.Url.AbsolutePath);
        }
    }
}
