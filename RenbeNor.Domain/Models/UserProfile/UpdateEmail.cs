/*
 * Carries a single email address for an email change, with no validation attributes applied.
 */
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Domain.Models.UserProfile;

public class UpdateEmail
{
    public string Email { get; set; }
}
