/*
 * Bundles one user's profile with their badges; both start as new, empty instances rather than
 * null.
 */
using System.Collections.Generic;

namespace RenbeNor.Domain.Models.UserProfile
{
    public class UserDetails
    {
        public UserProfiles UserProfile { get; set; } = new UserProfiles();     
        public List<UserBadge> UserBadges { get; set; } = new List<UserBadge>();    
    }
}
