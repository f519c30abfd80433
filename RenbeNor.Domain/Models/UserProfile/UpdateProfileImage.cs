/*
 * Pairs a user id with a file picked through a Blazor IBrowserFile input for a profile image
 * update.
 */
using Microsoft.AspNetCore.Components.Forms;
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Domain.Models.UserProfile
{
    public class UpdateProfileImage
    {
        public string Id { get; set; }
        public IBrowserFile ProfileImage { get; set; }
    }

   
}
