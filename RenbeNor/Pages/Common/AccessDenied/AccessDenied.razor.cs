/*
 * Serves /accessdenied as a static page: one block of fixed markup telling the visitor they lack
 * permission, with a link back to the site root.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RenbeNor.Pages.Common.AccessDenied
{
    [Route("/accessdenied")]
    public class AccessDenied : ComponentBase
    {
        private const string AccessDeniedMarkup = """
            <div class="access-denied-page">
                <div class="access-denied-content">
                    <h1>Access Denied</h1>
                    <p>Sorry, you do not have permission to access this page.</p>
                    <a href="/" class="btn btn-primary">Return to Home</a>
                </div>
            </div>
            """;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence 0 is the only frame, so every render emits the same HTML.
            builder.AddMarkupContent(0, AccessDeniedMarkup);
        }
    }
}
