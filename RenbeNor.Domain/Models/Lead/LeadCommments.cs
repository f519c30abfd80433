/*
 * Describes one stored lead comment: text, author id and name, profile image, creation time, and
 * whether editing is enabled.
 */
namespace RenbeNor.Domain.Models.Lead
{
    public class LeadCommments
    {
        public int Id { get; set; }

        public string Comments { get; set; }

        public string ApplicationUserId { get; set; }

        public string CommentBy { get; set; }

        public string ProfileImage { get; set; }

        public DateTime CreatedOn { get; set; }
        public bool IsEditEnabled { get; set; }
    }
}
