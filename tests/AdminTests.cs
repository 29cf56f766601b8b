/*
 * Drives the admin area of the running site end to end through Site, the scripted browser. It
 * covers login, the frames and menu, the video list (preview, delete, edit, sort), approval and
 * recommending, notices, classes, subjects, settings, users and logout. Most tests start from
 * Site.Admin(), which logs in as admin; video tests first create a user through Site.User and
 * upload through it. The tests leave their data on the server, so names come from Unique, and the
 * settings test posts the original form back in a finally block.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class AdminTests
{
    /// <summary>
    /// Taken once when the class is first used and shared by every test, so all names made in one
    /// run carry the same time prefix.
    /// </summary>
    static readonly string Stamp = DateTime.Now.ToString("HHmmss");
    static int count;
    /// <summary>
    /// The pre-increment makes the first name end in 1: with Stamp "143025", Unique("公告") gives
    /// "公告1430251" and the next call gives "公告1430252".
    /// </summary>
    static string Unique(string prefix) { return prefix + Stamp + ++count; }

    // The table cell or row that shows the text.
    static string Item(string html, string text, string tag)
    {
        // Starts at the first occurrence of text, goes back to the nearest opening tag before it
        // and forward to the first closing tag after it. The result starts at the opening tag and
        // stops just before the closing tag, which narrows a page to one video's cell or one
        // user's row.
        int i = html.IndexOf(text), start = html.LastIndexOf("<" + tag, i);
        return html.Substring(start, html.IndexOf("</" + tag + ">", i) - start);
    }

    [Fact]
    public void LoginPageAsksForTheName()
    {
        var site = new Site();
        // Site.Post rebuilds the form from the current Html, so a Get of the login page must come
        // first.
        Assert.Contains("AdminPassword", site.Get("Admin/"));
        Assert.Contains("错误提示：请输入用户名称！", site.Post("btnOK", "AdminName=", "AdminPassword=x"));
    }

    [Fact]
    public void LoginChecksNameAndPasswordThenOpensMain()
    {
        var site = new Site();
        site.Get("Admin/");
        // Sends a wrong name with the right password, then the right name with a wrong password,
        // so the name check and the password check each give their own message.
        Assert.Contains("错误提示：用户名称错误！", site.Post("btnOK", "AdminName=nobody", "AdminPassword=admin"));
        Assert.Contains("错误提示：管理密码错误！", site.Post("btnOK", "AdminName=admin", "AdminPassword=wrong"));
        site.Post("btnOK", "AdminName=admin", "AdminPassword=admin");
        // Site.Url holds the final address after redirects, so this checks where the successful
        // login ended up.
        Assert.EndsWith("/Admin/Admin_Main.aspx", site.Url.AbsolutePath);
    }

    [Fact]
    public void FramesShowTopMenuWelcomeAndCopyright()
    {
        var site = Site.Admin();
        // The frameset must list top, menu, main and bottom in that order, and the main frame must
        // open on Admin_Develop.aspx.
        Assert.Matches("Admin_Top.aspx[\\s\\S]*Admin_Menu.aspx[\\s\\S]*name=\"main\" src=\"Admin_Develop.aspx\"[\\s\\S]*Admin_Bottom.aspx", site.Html);
        site.Get("Admin_Menu.aspx");
        // Every menu entry must open in the frame named main.
        foreach (var page in new[] { "Video", "Affiche_Add", "Affiche_Manager", "Class", "Subject", "Config", "User", "Exit" })
            Assert.Contains("href=\"Admin_" + page + ".aspx\" target=\"main\"", site.Html);
        Assert.Contains("后台管理", site.Get("Admin_Top.aspx"));
        Assert.Contains("欢迎", site.Get("Admin_Develop.aspx"));
        Assert.Matches("<span id=\"lblCopyright\">[^<]+</span>", site.Get("Admin_Bottom.aspx"));
    }

    [Fact]
    public void VideosAreListedSortedPreviewedEditedAndDeleted()
    {
        string first = Unique("管理视频"), second = Unique("管理视频");
        var user = Site.User(Unique("av"));
        user.UploadVideo(first, "管理");
        user.UploadVideo(second, "管理");
        var site = Site.Admin();
        site.Get("Admin_Video.aspx");
        Assert.Contains(first, site.Html);
        Assert.Contains(second, site.Html);

        // Reads the video's ID from its link in the list and opens the preview in a second admin
        // session, so the list page kept in site is left as it is.
        string id = Regex.Match(site.Html, "ID=(\\d+)\">" + first).Groups[1].Value;
        Assert.Matches("<embed src=\"../Files/[^\"]+\\.flv\"", Site.Admin().Get("Admin_VideoPlay.aspx?ID=" + id));

        // A throwaway Site that holds only this video's cell supplies Target, so the delete link
        // found is the one for first and not the first on the page. The post itself goes through
        // site, whose Html still holds the whole page with its hidden fields.
        site.PostEvent(new Site { Html = Item(site.Html, first, "td") }.Target("lnkDelete"));
        Assert.DoesNotContain(first, site.Html);
        Assert.Contains(second, site.Html);

        // The edit link in the remaining row must redirect to the edit page for second.
        site.PostEvent(new Site { Html = Item(site.Html, second, "td") }.Target("lnkEdit"));
        Assert.Contains("Admin_Video_Edit.aspx?ID=", site.Url.ToString());
        Assert.Contains(second, site.Html);

        site.Get("Admin_Video.aspx");
        // Posts the sort list as an AutoPostBack change to PlayCount. The play counts read from
        // the page must already be in descending order, and Assert.Equal compares the two lists
        // element by element.
        site.PostEvent("DownListSort", "", "DownListSort=PlayCount");
        var plays = Regex.Matches(site.Html, "播放：(\\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToList();
        Assert.Equal(plays.OrderByDescending(n => n), plays);
    }

    [Fact]
    public void EditVideoApprovesRecommendsAndReturnsToItsPage()
    {
        string name = Unique("审核视频");
        Site.User(Unique("ae")).UploadVideo(name, "审核");
        var site = Site.Admin();
        site.Get("Admin_Video.aspx");
        // best.gif in the row shows a recommended video, so it must be missing before the edit.
        Assert.DoesNotContain("best.gif", Item(site.Html, name, "td"));
        site.PostEvent(new Site { Html = Item(site.Html, name, "td") }.Target("lnkEdit"));
        Assert.Contains("恭喜：视频信息成功编辑！", site.Post("btnOK", "VideoName=" + name + "改", "Active=1", "Commend=1"));
        site.Post("btnReturn");
        // The return button must go back to the list with Page=1 in its address, and the renamed
        // row must then show the recommended mark and the approved state.
        Assert.Contains("Admin_Video.aspx?Page=1", site.Url.ToString());
        var item = Item(site.Html, name + "改", "td");
        Assert.Contains("best.gif", item);
        Assert.Contains("已审核", item);
    }

    [Fact]
    public void AddNoticesNeedATitle()
    {
        string first = Unique("公告"), second = Unique("公告");
        var site = Site.Admin();
        site.Get("Admin_Affiche_Add.aspx");
        // Editor is the field name of the notice's content editor, which is posted as a textarea.
        Assert.Contains("错误提示：请输入公告标题！", site.Post("btnOK", "Title=", "Editor=内容"));
        Assert.Contains("恭喜：添加公告成功！", site.Post("btnOK", "Title=" + first, "Editor=内容一"));
        site.Post("btnOK", "Title=" + second, "Editor=内容二");
        site.Get("Admin_Affiche_Manager.aspx");
        Assert.Contains(first, site.Html);
        Assert.Contains(second, site.Html);
    }

    [Fact]
    public void EditedNoticeShowsInTheList()
    {
        string title = Unique("旧公告");
        var site = Site.Admin();
        site.Get("Admin_Affiche_Add.aspx");
        site.Post("btnOK", "Title=" + title, "Editor=旧内容");
        site.Get("Admin_Affiche_Manager.aspx");
        // Selects the first grid row; the old content must then show, so the test expects the
        // newest notice to be listed first.
        site.PostEvent("GridViewAffiche", "Select$0");
        Assert.Contains(title, site.Html);
        Assert.Contains("旧内容", site.Html);
        Assert.Contains("恭喜：公告编辑成功！", site.Post("btnOK", "Title=新" + title, "Editor=新内容"));
        Assert.Contains("新" + title, site.Html);
    }

    /// <summary>
    /// Shared by the class and subject tests. Each Post uses the page returned by the previous one,
    /// so an empty name must give the error, and both added names must then show on the page
    /// returned by the last add.
    /// </summary>
    static void AddTwo(string page, string field, string mistake)
    {
        string first = Unique("名称"), second = Unique("名称");
        var site = Site.Admin();
        site.Get(page);
        Assert.Contains(mistake, site.Post("btnAdd", field + "="));
        site.Post("btnAdd", field + "=" + first);
        site.Post("btnAdd", field + "=" + second);
        Assert.Contains(first, site.Html);
        Assert.Contains(second, site.Html);
    }

    [Fact]
    public void ClassesAreAddedAndListed()
    {
        AddTwo("Admin_Class.aspx", "ClassName", "错误提示：请输入视频分类名称！");
    }

    [Fact]
    public void SubjectsAreAddedAndListed()
    {
        AddTwo("Admin_Subject.aspx", "SubjectName", "错误提示：请输入学科分类名称！");
    }

    [Fact]
    public void SettingsChangeCopyrightAndPageSize()
    {
        var site = Site.Admin();
        // The page is saved before any change so the finally block can post its original values
        // back, even when an assertion fails.
        string before = site.Get("Admin_Config.aspx");
        // A page size that is not a number must be refused with no success message.
        Assert.Contains("错误提示：翻页设置应为数字！", site.Post("btnOK", "PageSize=abc"));
        Assert.DoesNotContain("恭喜：系统设置成功完成！", site.Html);
        string copyright = Unique("版权所有");
        try
        {
            site.Post("btnOK", "Copyright=" + copyright, "PageSize=7");
            Assert.Contains(copyright, site.Get("Admin_Bottom.aspx"));
            Assert.Contains("value=\"7\" name=\"PageSize\"", site.Get("Admin_Config.aspx"));
        }
        finally
        {
            site.Html = before;
            site.Post("btnOK");
        }
    }

    [Fact]
    public void UsersAreAddedEditedAndDeleted()
    {
        string first = Unique("ua"), second = Unique("ub");
        var site = Site.Admin();
        site.Get("Admin_User.aspx");
        foreach (var name in new[] { first, second })
            site.Post("FormViewUser$btnInsert", "FormViewUser$UserName=" + name, "FormViewUser$Password=1", "FormViewUser$RealName=实名" + name);
        Assert.Contains(first, site.Html);
        Assert.Contains(second, site.Html);
        // The test expects the newest user, second, in row 0, so Edit$0 edits second and Delete$1
        // below removes first.
        site.PostEvent("GridViewUser", "Edit$0");
        // Takes the edited row's name prefix from its RealName text box, for example
        // "GridViewUser$ctl02$", so the row's other fields and its postback link can be named.
        string row = Regex.Match(site.Html, "name=\"(GridViewUser[^\"]*\\$)RealName\"").Groups[1].Value;
        // Target gets the first postback link whose target holds the escaped prefix, which the
        // test relies on being the row's Update link. RealName and Active are posted with the new
        // values because Site sends no check boxes by itself.
        site.PostEvent(site.Target(Regex.Escape(row)), "", row + "RealName=改名" + second, row + "Active=0");
        Assert.Contains("未激活", Item(site.Html, "改名" + second, "tr"));
        site.PostEvent("GridViewUser", "Delete$1");
        Assert.DoesNotContain(first, site.Html);
        Assert.Contains(second, site.Html);
    }

    [Fact]
    public void LogOutSendsBackToLogin()
    {
        var site = Site.Admin();
        // Keeps the HTML of every admin page, fetched while logged in with ID and Page in the
        // query, so each form can be posted back after logout.
        var pages = new[] { "Affiche_Add", "Affiche_Manager", "Class", "Config", "Subject", "User", "Video", "Video_Edit" }
            .Select(page => site.Get("Admin_" + page + ".aspx?ID=0&Page=1")).ToArray();
        site.Get("Admin_Exit.aspx");
        // Logout answers with script that moves the top window, not with a redirect.
        Assert.Contains("window.top.location", site.Post("btnOK"));
        site.Get("Admin_Main.aspx");
        // After logout the main page must redirect to the login page.
        Assert.EndsWith("/Admin/Admin_Login.aspx", site.Url.AbsolutePath);
        // a page left open and posted back after logging out goes to the login
        foreach (var html in pages)
        {
            // Site.Url is still /Admin/Admin_Login.aspx, so each stale page's relative form action
            // resolves under /Admin/.
            site.Html = html;
            site.Post("btnOK");
            Assert.EndsWith("/Admin/Admin_Login.aspx", site.Url.AbsolutePath);
        }
    }
}
