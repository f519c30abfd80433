/*
 * Holds a client record whose data-annotation attributes drive validation: name, department,
 * country and company name are required, while email, Skype ID and phone are checked by pattern or
 * length. Model wraps a list of clients with a total count.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Domain.Models.Clients
{
    public class ClientModel
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "Client name is required.")]
        public string Name { get; set; }

        [RegularExpression(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", ErrorMessage = "Invalid email format.")]
        public string Email { get; set; }

        [RegularExpression(@"^live:\.cid\.[a-zA-Z0-9\-_\.]+$", ErrorMessage = "Invalid Skype ID. A valid Skype ID must start with 'live:.cid.' followed by alphanumeric or special characters (-, _, .).")]
        public string SkypeId { get; set; }

        /// <summary>
        /// Length counts characters, not digits, so a 12-character value containing spaces or a
        /// plus sign passes.
        /// </summary>
        [Length(minimumLength: 10, maximumLength: 13, ErrorMessage = "Number must be of 10 to 13 digits.")]
        public string PhoneNumber { get; set; }

        [Required(ErrorMessage = "Department is required.")]
        public string DepartmentId { get; set; }
        public string BillingAddress { get; set; }

        [Required(ErrorMessage = "Country is required.")]
        public string Country { get; set; }

        public object ResponseMessage { get; set; }

        public bool IsDeleted { get; set; }

        public string DepartmentName { get; set; }
        [Required(ErrorMessage = "Company Name is required.")]
        public string ClientCompanyName { get; set; }
    }
    public class Model
    {
        public List<ClientModel> Results { get; set; }
        public int TotalCount { get; set; }
    }
}
