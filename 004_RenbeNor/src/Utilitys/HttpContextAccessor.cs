namespace Microsoft.AspNetCore.Http
{
    /// <summary>
    /// The name Pages/Manager/Report imports as an alias (HttpContextAccessor). A WebAssembly app
    /// has no server HttpContext, so it holds nothing; no page reads it.
    /// </summary>
    public class HttpContextAccessor
    {
    }
}
