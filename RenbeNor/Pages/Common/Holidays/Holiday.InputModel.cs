using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Components.Forms;

namespace RenbeNor.Pages.Common.Holidays
{
    public partial class Holiday
    {
        /// <summary>
        /// The add/edit form's model: the fields of a holiday, with the picked picture as the
        /// browser file that UpsertHoliday turns into the upload.
        /// </summary>
        public class InputModel
        {
            public int Id { get; set; }

            [Required(ErrorMessage = "Title is required.")]
            public string Title { get; set; }

            public DateTime Date { get; set; }
            public string Colour { get; set; }
            public IBrowserFile Image { get; set; }
        }
    }
}
