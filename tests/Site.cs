/*
 * A scripted browser for the tests, built on one HttpClient per instance whose cookie container
 * keeps each session's cookies. Every request replaces Html and Url with the response body and its
 * final address after redirects. Post, PostEvent and Upload rebuild the form from the current
 * Html, so each needs a Get or an earlier post of the page to be submitted. Admin and User return
 * logged-in sessions, and UploadVideo seeds a class and a subject and makes an FLV file once per
 * run. Parallel test runs are turned off for the assembly because this static state and the
 * server's data are shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A browser for the tests: keeps cookies and posts the current page back with its fields.
public class Site
{
    public static readonly string Root = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
    /// <summary>
    /// Each Site has its own cookies, so two instances are two separate sessions.
    /// </summary>
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public string Html = "";
    /// <summary>
    /// Relative paths are resolved against the current address, so after landing on
    /// /Admin/Admin_Main.aspx, Get("Admin_Menu.aspx") fetches /Admin/Admin_Menu.aspx.
    /// </summary>
    public Uri Url = new Uri(Root);

    public string Get(string path)
    {
        return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url, path)));
    }

    // Posts the form back: hidden fields, text boxes and selected options as they stand, then
    // the given "Name=value" fields, then the button (an image button gets .x/.y).
    public string Post(string button, params string[] fields)
    {
        var form = Fields(fields);
        // The regex needs type before name in the tag. An image button named "btnOK" is posted as
        // btnOK.x=1 and btnOK.y=1, which is how ASP.NET recognises an image button click; any
        // other button is posted as btnOK=OK.
        if (Regex.IsMatch(Html, "<input[^>]*type=\"image\"[^>]*name=\"" + Regex.Escape(button) + "\""))
        { form.Add(new KeyValuePair<string, string>(button + ".x", "1")); form.Add(new KeyValuePair<string, string>(button + ".y", "1")); }
        else
            form.Add(new KeyValuePair<string, string>(button, "OK"));
        return Submit(new FormUrlEncodedContent(form));
    }

    // Posts the form back as a link button, pager or AutoPostBack list does.
    public string PostEvent(string target, string argument = "", params string[] fields)
    {
        // Fields applies the given fields after the page's own, so these values replace the empty
        // __EVENTTARGET and __EVENTARGUMENT hidden inputs that the page carries.
        var form = Fields(fields.Concat(new[] { "__EVENTTARGET=" + target, "__EVENTARGUMENT=" + argument }).ToArray());
        return Submit(new FormUrlEncodedContent(form));
    }

    // Posts the form as multipart with one file.
    public string Upload(string button, string fileField, string fileName, byte[] data)
    {
        var content = new MultipartFormDataContent();
        // Posts only the page's current fields, the button and the file; there is no way to add
        // other fields, and an image button is not given .x/.y here.
        foreach (var f in Fields(new string[0])) content.Add(new StringContent(f.Value), f.Key);
        content.Add(new StringContent("OK"), button);
        content.Add(new ByteArrayContent(data), fileField, fileName);
        return Submit(content);
    }

    // The postback target of the first link whose text or id matches, e.g. PostEvent(Target("lnkDelete"))
    public string Target(string pattern)
    {
        // Matches both the HTML-encoded and the plain form of __doPostBack, and the pattern is
        // matched only inside its first argument, for example "GridViewUser$ctl02$lnkDelete". The
        // pattern goes into the regex as it is, so callers escape "$". Skip(1) drops the whole
        // match and First keeps whichever alternative matched; with no match, First throws.
        return WebUtility.HtmlDecode(Regex.Match(Html, "__doPostBack\\(&#39;([^&]*" + pattern + "[^&]*)&#39;|__doPostBack\\('([^']*" + pattern + "[^']*)'").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value);
    }

    List<KeyValuePair<string, string>> Fields(string[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input([^>]*)>"))
        {
            // A tag with no type counts as text. Check boxes, radio buttons and submit buttons are
            // never sent, so tests pass them explicitly, as with Active=0.
            string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name");
            if (name != null && (type == "hidden" || type == "text" || type == "password"))
                form[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? "");
        }
        foreach (Match m in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
        {
            var selected = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*>");
            // Like a browser, sends the selected option, or the first one when none is marked; a
            // list with no options is left out.
            var option = selected.Success ? selected.Value : Regex.Match(m.Groups[2].Value, "<option[^>]*>").Value;
            if (option != "") form[Attr(m.Value, "name")] = WebUtility.HtmlDecode(Attr(option, "value") ?? "");
        }
        foreach (Match m in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            form[Attr(m.Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (string f in fields)
            form[f.Substring(0, f.IndexOf('='))] = f.Substring(f.IndexOf('=') + 1);
        return form.ToList();
    }

    static string Attr(string tag, string name)
    {
        // Needs whitespace before the name and double quotes around the value, so "name" does not
        // match inside "data-name", and single-quoted values give null.
        var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? m.Groups[1].Value : null;
    }

    string Submit(HttpContent content)
    {
        // Uses the first form tag's action, decoded so "&amp;" in its query becomes "&"; without
        // an action the form posts to the current address.
        string action = WebUtility.HtmlDecode(Attr(Regex.Match(Html, "<form[^>]*>").Value, "action") ?? "");
        return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = content });
    }

    string Send(HttpRequestMessage request)
    {
        var response = client.SendAsync(request).Result;
        // The request message after redirects holds the final address, which the tests check to
        // see where a post ended up.
        Url = response.RequestMessage.RequestUri;
        Html = response.Content.ReadAsStringAsync().Result;
        // Html is stored before the check, so a failing status shows the page body in the
        // assertion message.
        Assert.True(response.IsSuccessStatusCode, (int)response.StatusCode + " " + Url + "\n" + Html);
        return Html;
    }

    // A user added through Admin_User, then logged in through Login.aspx (password 123456).
    public static Site User(string name)
    {
        var admin = Admin();
        admin.Get("Admin_User.aspx");
        // Creates the user through the admin's user form, then logs in from a new Site, whose Url
        // starts at Root, so "Login.aspx" resolves there.
        admin.Post("FormViewUser$btnInsert", "FormViewUser$UserName=" + name, "FormViewUser$Password=123456", "FormViewUser$RealName=学生" + name);
        var site = new Site();
        site.Get("Login.aspx");
        site.Post("btnOK", "UserName=" + name, "Password=123456");
        return site;
    }

    /// <summary>
    /// Static so they last across tests: the class and subject are added once per run and the FLV
    /// is made once.
    /// </summary>
    static bool seeded;
    static byte[] flv;

    // Uploads a 16 s FLV made by ffmpeg through User/Upload.aspx and saves its details; a class and
    // a subject are added first, once.
    public string UploadVideo(string name, string tag)
    {
        // Seeds a class and a subject so that the upload form's lists have an option, which Fields
        // then posts as the first one.
        if (!seeded)
        {
            var admin = Admin();
            admin.Get("Admin_Class.aspx");
            admin.Post("btnAdd", "ClassName=数学");
            admin.Get("Admin_Subject.aspx");
            admin.Post("btnAdd", "SubjectName=初一");
            seeded = true;
        }
        if (flv == null)
        {
            // Asks ffmpeg on the PATH for a 16-second, 160x120, 5-frame-per-second test pattern
            // written as FLV to standard output.
            var ffmpeg = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ffmpeg", "-loglevel error -f lavfi -i testsrc=duration=16:size=160x120:rate=5 -f flv pipe:1") { RedirectStandardOutput = true });
            var bytes = new System.IO.MemoryStream();
            // Reads the whole output before WaitForExit; waiting first could block once the pipe's
            // buffer is full.
            ffmpeg.StandardOutput.BaseStream.CopyTo(bytes);
            ffmpeg.WaitForExit();
            flv = bytes.ToArray();
        }
        // Builds an absolute address from Root, so the upload works whatever page this Site is on.
        Get(new Uri(new Uri(Root), "User/Upload.aspx").ToString());
        Upload("btnUpload", "InputFiletoUpload", "video.flv", flv);
        // Posts the details on the page that the upload returned.
        return Post("btnOK", "VideoName=" + name, "VideoTag=" + tag);
    }

    public static Site Admin()
    {
        var site = new Site();
        site.Get("Admin/");
        site.Post("btnOK", "AdminName=admin", "AdminPassword=admin");
        return site;
    }
}
