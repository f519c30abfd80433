/*
 * Carries a new comment on a lead together with its author, the user ids mentioned in it, and the
 * lead's link and name.
 */
namespace RenbeNor.Domain.Models.Lead
{
    public class LeadCommmentModel
    {
        public int LeadId { get; set; }

        public string Comment { get; set; }

        public string ApplicationUserId { get; set; }
        
        public List<string> mentionedUsers { get; set; }

        public string leadUrl { get; set; }
        
        public string leadName {  get; set; }
    }
}
