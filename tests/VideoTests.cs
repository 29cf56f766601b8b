/*
 * End-to-end xUnit tests for the video pages of a web site, driven through a Site client that
 * requests pages and posts forms. Each test passes its own letter to Two, which creates a fresh
 * user with two uploaded videos whose titles share a unique prefix, so assertions can find exactly
 * those two videos in listings, search, playback, favourites and sorting. Follow fetches a link
 * found on the current page, and Both checks that both titles appear. Some tests also use an admin
 * session, and PagesSearchResults changes a site-wide page size and puts it back in finally.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

public class VideoTests
{
    // A new user with two videos, 甲 then 乙, both tagged p标签; ids newest first; Html is the tag's list.
    static Site Two(string letter, out string p, out string[] ids)
    {
        // Appending the tick count keeps each prefix distinct from titles and tags left by other
        // tests or earlier runs, which is why counts like 视频总数 2 can be asserted exactly.
        p = letter + DateTime.Now.Ticks;
        var site = Site.User(p);
        site.UploadVideo(p + "甲", p + "标签");
        site.UploadVideo(p + "乙", p + "标签");
        // The tag is URL-escaped because it holds non-ASCII characters; ByTag asserts on this page
        // without a further request.
        site.Get("VideoTag.aspx?Tag=" + Uri.EscapeDataString(p + "标签"));
        // Distinct drops an id that is linked more than once on the page, leaving one entry per
        // video.
        ids = Regex.Matches(site.Html, "VideoPlay.aspx\\?ID=(\\d+)").Select(m => m.Groups[1].Value).Distinct().ToArray();
        return site;
    }

    static string Follow(Site site, string link)
    {
        // link is a regex fragment, so callers escape metacharacters themselves. The first
        // matching href is HTML-decoded (&amp; becomes &) before the request; with no match an
        // empty string is passed to Get.
        return site.Get(WebUtility.HtmlDecode(Regex.Match(site.Html, "href=\"(" + link + "[^\"]*)\"").Groups[1].Value));
    }

    static void Both(string html, string p)
    {
        Assert.Contains(p + "甲", html);
        Assert.Contains(p + "乙", html);
    }

    [Fact]
    public void AllVideos()
    {
        var site = Two("N", out string p, out _);
        Assert.Contains("全部视频资源列表", site.Get("New.aspx"));
        Both(site.Html, p);
    }

    [Fact]
    public void Recommended()
    {
        var site = Two("R", out string p, out string[] ids);
        var admin = Site.Admin();
        foreach (var id in ids)
        {
            // The edit page is fetched first so the following Post submits its form.
            admin.Get("Admin_Video_Edit.aspx?ID=" + id);
            admin.Post("btnOK", "Commend=1");
        }
        Assert.Contains("推荐视频资源列表", site.Get("Commend.aspx"));
        Both(site.Html, p);
        Assert.Contains("Images/best.gif", site.Html);
    }

    [Fact]
    public void ByClass()
    {
        var site = Two("C", out string p, out string[] ids);
        // The play page of one upload supplies a Class.aspx link, and the listing it leads to must
        // show both uploads.
        site.Get("VideoPlay.aspx?ID=" + ids[0]);
        Assert.Contains("资源列表", Follow(site, "Class.aspx"));
        Both(site.Html, p);
    }

    [Fact]
    public void BySubject()
    {
        var site = Two("S", out string p, out string[] ids);
        site.Get("VideoPlay.aspx?ID=" + ids[0]);
        Assert.Contains("视频资源列表", Follow(site, "Subject.aspx"));
        Both(site.Html, p);
    }

    [Fact]
    public void ByTag()
    {
        var site = Two("T", out string p, out _);
        Assert.Contains("视频标签：<font color='red'>" + p + "标签</font>", site.Html);
        // Exactly 2, because the unique tag is used only by this test's two uploads.
        Assert.Contains("视频总数：<font color='red'>2</font>", site.Html);
        Both(site.Html, p);
    }

    [Fact]
    public void ByUploader()
    {
        var site = Two("U", out string p, out _);
        Assert.Contains(p + "</font>上传的视频资源", Follow(site, "User.aspx"));
        Both(site.Html, p);
    }

    [Fact]
    public void Directory()
    {
        var site = Two("D", out string p, out _);
        site.Get("ClassVideo.aspx");
        Assert.Contains("Class.aspx?ID=", site.Html);
        Assert.Contains("Subject.aspx?ID=", site.Html);
        // The ? is escaped to match literally; p is a letter plus digits, so it needs no escaping.
        Follow(site, "VideoTag.aspx\\?Tag=" + p);
        Both(site.Html, p);
    }

    [Fact]
    public void Search()
    {
        var site = Two("Q", out string p, out _);
        site.Get("Search.aspx");
        Assert.Contains("视频总数：<font color='red'>2</font>", site.Post("btnOK", "txtSearch=" + p));
        Both(site.Html, p);
        // An empty keyword and one that no video contains ("无" plus the prefix) exercise the error
        // and no-result messages.
        Assert.Contains("错误提示：请输入搜索关键词！", site.Post("btnOK", "txtSearch="));
        Assert.Contains("搜索反馈：没有找到相关内容的视频！", site.Post("btnOK", "txtSearch=无" + p));
    }

    [Fact]
    public void Play()
    {
        var site = Two("P", out string p, out string[] ids);
        // ids[1] is the older video 甲; this first view counts one play, so the second request
        // shows 2.
        site.Get("VideoPlay.aspx?ID=" + ids[1]);
        Assert.Contains("点播：2次", site.Get("VideoPlay.aspx?ID=" + ids[1]));
        Assert.Matches("<embed src=\"../Files/[^\"]+\\.flv\"", site.Html);
        Assert.Contains(p + "甲", site.Html);
        // The closing quote stops a longer id matching, e.g. ID=12 inside ID=123.
        Assert.Contains("VideoPlay.aspx?ID=" + ids[0] + "\"", site.Html);
        Assert.Contains(p + "乙", site.Html);
    }

    [Fact]
    public void FavouriteRateDownload()
    {
        var site = Two("F", out _, out string[] ids);
        foreach (var id in ids)
        {
            string action = "/User/PlayAction.aspx?ID=" + id + "&Action=";
            Assert.Contains("恭喜：当前视频成功收藏！", site.Get(action + "Favorite"));
            Assert.Contains("恭喜：当前视频评分成功！", site.Get(action + "Grade&Fen=4"));
            // A body starting with the FLV signature and a final URL ending in .flv show that
            // Download serves the video file itself.
            Assert.StartsWith("FLV", site.Get(action + "Download"));
            Assert.EndsWith(".flv", site.Url.AbsolutePath);
        }
    }

    [Fact]
    public void MyFavourites()
    {
        var site = Two("M", out string p, out string[] ids);
        foreach (var id in ids)
            site.Get("PlayAction.aspx?Action=Favorite&ID=" + id);
        Assert.Contains("视频总数：<font color='red'>2</font>", site.Get("MyFavorite.aspx"));
        Both(site.Html, p);
        // The first delete link is expected to belong to 乙, so only 甲 remains afterwards.
        site.PostEvent(site.Target("lnkDelete"));
        Assert.DoesNotContain(p + "乙", site.Html);
        Assert.Contains(p + "甲", site.Html);
    }

    [Fact]
    public void PagesSearchResults()
    {
        var site = Two("G", out string p, out _);
        var admin = Site.Admin();
        admin.Get("Admin_Config.aspx");
        // The current value is saved so finally can restore it; 10 is used when it can't be read.
        string size = Regex.Match(Regex.Match(admin.Html, "<input[^>]*\"PageSize\"[^>]*>").Value, "value=\"(\\d+)\"").Groups[1].Value;
        if (size == "") size = "10";
        // With one result per page, page 1 shows only the newer 乙 and page 2 only 甲.
        admin.Post("btnOK", "PageSize=1");
        try
        {
            site.Get("Search.aspx");
            Assert.Contains(p + "乙", site.Post("btnOK", "txtSearch=" + p));
            Assert.DoesNotContain(p + "甲", site.Html);
            site.PostEvent("Pager", "2");
            Assert.Contains(p + "甲", site.Html);
            Assert.DoesNotContain(p + "乙", site.Html);
        }
        finally
        {
            admin.Post("btnOK", "PageSize=" + size);
        }
    }

    [Fact]
    public void SortsByPlays()
    {
        var site = Two("O", out string p, out string[] ids);
        // 甲 (ids[1]) now has 1 play and 乙 has 0; the default order is newest first, so 乙 leads
        // until the list is sorted by play count.
        site.Get("VideoPlay.aspx?ID=" + ids[1]);
        site.Get("VideoTag.aspx?Tag=" + Uri.EscapeDataString(p + "标签"));
        Both(site.Html, p);
        Assert.True(site.Html.IndexOf(p + "乙") < site.Html.IndexOf(p + "甲"));
        site.PostEvent("DownListSort", "", "DownListSort=PlayCount");
        Both(site.Html, p);
        Assert.True(site.Html.IndexOf(p + "甲") < site.Html.IndexOf(p + "乙"));
    }
}
