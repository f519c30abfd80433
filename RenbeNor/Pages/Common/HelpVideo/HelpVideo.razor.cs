/*
 * Shows a help page at /HelpVideos that sets the browser title and then lays out three cards, each
 * with a heading and an embedded video frame. Only users who meet the IsAllIncludeHR policy reach
 * it, and it renders inside the manager layout. Nothing is loaded at run time: the titles and
 * embed addresses are constants, so adding or changing a video means editing the markup string.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RenbeNor.Pages.Common.HelpVideo
{
    [Authorize(Policy = "IsAllIncludeHR")]
    [Layout(typeof(Layout.Manager._managerLayout))]
    [Route("/HelpVideos")]
    public class HelpVideos : ComponentBase
    {
        /// <summary>
        /// Raw HTML is written into the page as it stands. The Bootstrap column classes give
        /// full-width cards on the narrowest screens, two per row from the sm breakpoint and three
        /// per row from xl.
        /// </summary>
        private const string VideosMarkup = """
            <div class="row">
                <div class="col-sm-6 col-xl-4">
                    <div class="card custom-card">
                        <div class="card-header justify-content-between items-center">
                            <div class="card-title">How to Add Daily Status on 3T?</div>
                        </div>
                        <div class="card-body ">
                            <div class="helpVideos_Layout"><iframe src="https://www.loom.com/embed/VIDEO_ID_1" allowfullscreen width="100%" height="300"></iframe></div>
                        </div>
                    </div>
                </div>
                <div class="col-sm-6 col-xl-4">
                    <div class="card custom-card">
                        <div class="card-header justify-content-between items-center">
                            <div class="card-title">How to Add New Project on 3T?</div>
                        </div>
                        <div class="card-body ">
                            <div class="helpVideos_Layout"><iframe src="https://www.loom.com/embed/VIDEO_ID_2" allowfullscreen width="100%" height="300"></iframe></div>
                        </div>
                    </div>
                </div>
                <div class="col-sm-6 col-xl-4">
                    <div class="card custom-card">
                        <div class="card-header justify-content-between items-center">
                            <div class="card-title">All Team Lead Profile features?</div>
                        </div>
                        <div class="card-body ">
                            <div class="helpVideos_Layout"><iframe src="https://www.loom.com/embed/VIDEO_ID_3" allowfullscreen width="100%" height="300"></iframe></div>
                        </div>
                    </div>
                </div>
            </div>
            """;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The title text is passed as the ChildContent render fragment, which writes it when
            // PageTitle renders.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Help Videos")));
            builder.CloseComponent();
            // Sequence numbers 0 to 4 are fixed so Blazor's diffing can match frames between
            // renders. This whitespace markup only separates the title from the cards.
            builder.AddMarkupContent(3, "\r\n ");
            builder.AddMarkupContent(4, VideosMarkup);
        }
    }
}
