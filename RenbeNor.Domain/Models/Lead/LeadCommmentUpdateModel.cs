/*
 * Pairs an existing comment's id with the text that replaces it.
 */
namespace RenbeNor.Domain.Models.Lead
{
    public class LeadCommmentUpdateModel
    {
        public int CommentId { get; set; }

        public string NewComment { get; set; }
    }
}
