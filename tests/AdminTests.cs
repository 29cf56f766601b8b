using Xunit;

public class AdminTests
{
    [Fact]
    public void LoginPageAsksForTheName()
    {
        var site = new Site();
        Assert.Contains("AdminPassword", site.Get("Admin/"));
        Assert.Contains("错误提示：请输入用户名称！", site.Post("btnOK", "AdminName=", "AdminPassword=x"));
    }
}
