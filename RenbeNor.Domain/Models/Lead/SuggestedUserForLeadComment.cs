/*
 * Holds one candidate user's id, display name and profile image.
 */
namespace RenbeNor.Domain.Models.Lead
{
    public class SuggestedUserForLeadComment
    {
        public string UserId { get;  set; }

        public string Name { get; set; }

        public string ProfileImage { get; set; }
    }
}
