/*
 * Carries a paged list of Upwork profiles, with a status code and message, plus the validation
 * rules for one profile's editable fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Domain.Models.UpworkProfile
{
    public class UpworkModel
    {
        public int StatusCode { get; set; }

        public string? Message { get; set; }
        public int totalCount { get; set; }
        /// <summary>
        /// There is no initializer, so results stays null until it is assigned or filled by
        /// deserialization.
        /// </summary>
        public List<UpWorkProfile> results { get; set; }
    }

    public class UpWorkProfile
    {
        public int id { get; set; }
        [Required(ErrorMessage ="Profile name is required")]
        public string name { get; set; }
        public string description { get; set; }
        [Required(ErrorMessage ="Department is required")]
        public string departmentId { get; set; }
        public string departmentName { get; set; }
        /// <summary>
        /// An int defaults to 0, which is below the range minimum of 1, so a profile type that was
        /// never chosen fails with this message.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Profile type is required")]
        public int profileType { get; set; }
        public bool isActive { get; set; }
    }
}
