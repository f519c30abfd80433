/*
 * Renders the login page against the shared backend and checks that it shows an email field, a
 * password field and a Login button.
 */
using Bunit;
using RenbeNor.Pages.Account;
using RenbeNor.Tests.Helpers;

namespace RenbeNor.Tests;

[Collection("backend")]
public class StartTests(Backend backend)
{
    [Fact]
    public void LoginPageShowsItsForm()
    {
        using var context = new RenbeNorContext(backend);
        var page = context.Render<LoginPage>();
        Assert.NotNull(page.Find("input#email"));
        Assert.NotNull(page.Find("input[type=password]"));
        Assert.Contains("Login", page.Find("button").TextContent);
    }
}
