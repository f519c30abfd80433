/*
 * Renders a fixed page of four embedded help videos for signed-in users, inside the manager
 * layout. The whole page is one markup string emitted from BuildRenderTree, so there are no
 * parameters, no state and nothing to fetch; adding a video means adding another card to that
 * string.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Manager.HelpVideo
{
    /// <summary>
    /// Any authenticated user may open this page, since no role is named here, unlike the team-lead
    /// profile page.
    /// </summary>
    [Authorize]
    [Route("/HelpVideo/HelpVideos")]
    [Layout(typeof(_managerLayout))]
    public class HelpVideos : ComponentBase
    {
        /// <summary>
        /// Writing BuildRenderTree directly replaces a .razor template; it runs on the first render
        /// and on each re-render and emits the same output each time.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence number 0 labels the single markup frame, and because neither it nor the
            // content changes, diffing finds nothing to update. Each card takes half the row from
            // small screens up and a third from extra-large up, so a row holds two or three
            // videos.
            builder.AddMarkupContent(0, """
            <div class="row"><div class="col-sm-6 col-xl-4"><div class="card custom-card"><div class="card-header justify-content-between items-center"><div class="card-title">How to Add Daily Status on 3T?</div></div>
                        <div class="card-body "><div class="helpVideos_Layout"><iframe src="https://www.loom.com/embed/d5a4ea4fe9f44ef8b80657eaddd5e33e" allowfullscreen width="100%" height="300"></iframe></div></div></div></div>
                <div class="col-sm-6 col-xl-4"><div class="card custom-card"><div class="card-header justify-content-between items-center"><div class="card-title">How to Add New Project on 3T?</div></div>
                        <div class="card-body "><div class="helpVideos_Layout"><iframe src="https://www.loom.com/embed/65b3b4a219774cbc99f706d4538bee99" allowfullscreen width="100%" height="300"></iframe></div></div></div></div>
                <div class="col-sm-6 col-xl-4"><div class="card custom-card"><div class="card-header justify-content-between items-center"><div class="card-title">All Team Lead Profile features?</div></div>
                        <div class="card-body "><div class="helpVideos_Layout"><iframe src="https://www.loom.com/embed/13b2d24a73ac4e30aa97786e0f985141" allowfullscreen width="100%" height="300"></iframe></div></div></div></div>
                <div class="col-sm-6 col-xl-4"><div class="card custom-card"><div class="card-header justify-content-between items-center"><div class="card-title">How to assign a team lead to a team & projects to employees?</div></div>
                        <div class="card-body "><div class="helpVideos_Layout"><iframe src="https://www.loom.com/embed/e3978d18f8874ff78fde28acc10bc40d" allowfullscreen width="100%" height="300"></iframe></div></div></div></div></div>
            """);
        }
    }
}
