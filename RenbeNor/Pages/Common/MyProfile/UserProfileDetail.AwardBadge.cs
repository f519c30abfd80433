using Microsoft.AspNetCore.Components;

namespace RenbeNor.Pages.Common.MyProfile
{
    public partial class UserProfileDetail
    {
        /// <summary>
        /// The image of one award in the profile header, with the number of times it was received
        /// in a red corner badge when more than once (as the trainee page shows awards).
        /// </summary>
        private RenderFragment AwardBadgeContent((string BadgeName, string BadgeImage, int Count) award, string imagesrc) => content =>
        {
            content.OpenElement(94, "div");
            content.AddAttribute(95, "class", "team_award");
            content.AddAttribute(96, "style", "position: relative; display: inline-block;");
            content.OpenElement(97, "img");
            content.AddAttribute(98, "src", imagesrc);
            content.AddAttribute(99, "alt", award.BadgeName);
            content.CloseElement();
            if (award.Count > 1)
            {
                content.OpenElement(100, "span");
                content.AddAttribute(101, "style", "position: absolute; top: -5px; right: -4px; background-color: red; color: white; border-radius: 50%; padding: 0px 4px; font-size: 10px;");
                content.AddContent(102, award.Count);
                content.CloseElement();
            }

            content.CloseElement();
        };
    }
}
