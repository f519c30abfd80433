/*
 * Records a project a user worked on, with URL, length and project-selection rules enforced
 * through data annotations.
 */
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Domain.Models.UserProfile
{
    public class UserWorkedProject
    {
        public int Id { get; set; }
        [StringLength(1000, ErrorMessage = "Description length can't exceed 1000 characters")]
        public string? Description { get; set; }       

        [RegularExpression(@"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$", ErrorMessage = "Invalid SVN URL.")]
        public string? SvnUrl { get; set; }

        [RegularExpression(@"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$", ErrorMessage = "Invalid Live URL.")]
        public string? LiveUrl { get; set; }

        [RegularExpression(@"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$", ErrorMessage = "Invalid Local URL.")]
        public string? LocalUrl { get; set; }
       
        public string? ApplicationUsersId { get; set; }
         public string? ProjectName { get; set; }
         
        /// <summary>
        /// Required rejects null, empty and whitespace, so a project that was never selected fails
        /// with this message even though the property type is nullable.
        /// </summary>
        [Required(ErrorMessage ="Project is required")]
        public string? ProjectsId { get; set; }

        /// <summary>
        /// StringLength caps the length only; a null value passes.
        /// </summary>
        [StringLength(100, ErrorMessage = "Technology length can't exceed 100 characters")]
        public string? Technology { get; set; }     
        public bool? Feature { get; set; }
    }
}
