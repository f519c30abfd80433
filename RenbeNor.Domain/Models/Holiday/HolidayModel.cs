/*
 * Represents holidays in two forms. The read model has a non-nullable date and the image as text.
 * The upsert form has a nullable Id and Date and takes the image as an uploaded IFormFile.
 */
using Microsoft.AspNetCore.Http;
using System;

namespace RenbeNor.Domain.Models.Holiday
{
    public class HolidayModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public DateTime Date { get; set; }
        public string Colour { get; set; }
        public string? Image { get; set; }
    }

    public class HolidayUpSertModel
    {
        public int? Id { get; set; }
        public string Title { get; set; }
        public DateTime? Date { get; set; }
        public string Colour { get; set; }
        public IFormFile? Image { get; set; }
    }
}
