// The backend's stand-in for RenbeNor: the Holiday area (company holidays, HolidayService).
//
//   GET    Holiday/GetAll?year=              (jwt) -> [HolidayModel] of that year (none: this year), by date
//   GET    Holiday/GetById?Id=               (jwt) -> HolidayModel
//   POST   Holiday/Add        multipart form Title, Date (yyyy-MM-dd), Colour, Image (file, optional)
//                                            (jwt, HR) -> new id
//   PUT    Holiday/UpdateById multipart form Id and the same fields; no Image keeps the picture
//                                            (jwt, HR) -> true
//   DELETE Holiday/DeleteById?id=            (jwt, HR) -> true
// HolidayModel { id, title, date, colour, image }: image is the picture as base64 (the page shows
// it as a data: URL), or null. One holiday a day.
using System.Globalization;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api
{
    public sealed class Holiday
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public DateTime Date { get; set; }

        /// <summary>The card's colour class (lightbg_01 ... lightbg_06).</summary>
        public string Colour { get; set; }

        /// <summary>The picture, base64, or null.</summary>
        public string Image { get; set; }
    }

    public sealed partial class SeedData
    {
        public List<Holiday> Holidays { get; set; } = new();
    }
}

namespace RenbeNor.Api.Endpoints
{
    public static class HolidayEndpoints
    {
        private const long MaxImageBytes = 512000; // the page's own cap (Holiday.razor.cs)

        public static RouteGroupBuilder MapHolidayEndpoints(this RouteGroupBuilder api)
        {
            RouteGroupBuilder g = api.MapGroup("Holiday").WithTags("Holiday").RequireAuthorization();
            g.MapGet("GetAll", GetAll);
            g.MapGet("GetById", GetById);
            g.MapPost("Add", Add).RequireAuthorization(p => p.RequireRole(Roles.HR));
            g.MapPut("UpdateById", UpdateById).RequireAuthorization(p => p.RequireRole(Roles.HR));
            g.MapDelete("DeleteById", DeleteById).RequireAuthorization(p => p.RequireRole(Roles.HR));
            return g;
        }

        private static IResult GetAll(int? year, Store store)
        {
            int y = year is > 0 ? year.Value : DateTime.Today.Year;
            lock (store.Gate)
            {
                List<Holiday> list = store.Data.Holidays.Where(h => h.Date.Year == y).OrderBy(h => h.Date).ToList();
                return Answer.Ok(list, list.Count == 0 ? $"No holidays in {y}." : "Holidays fetched successfully.");
            }
        }

        private static IResult GetById(int id, Store store)
        {
            lock (store.Gate)
            {
                Holiday holiday = store.Data.Holidays.FirstOrDefault(h => h.Id == id);
                return holiday == null ? Answer.GetFail("Holiday not found.") : Answer.Ok(holiday, "Holiday fetched successfully.");
            }
        }

        private static async Task<IResult> Add(HttpRequest request, Store store)
        {
            (Holiday sent, List<string> errors) = await ReadForm(request);
            lock (store.Gate)
            {
                Check(store, sent, errors);
                if (errors.Count > 0)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, errors);
                }

                sent.Id = store.Data.Holidays.Select(h => h.Id).DefaultIfEmpty(0).Max() + 1;
                store.Data.Holidays.Add(sent);
                return Answer.Ok(sent.Id, "Holiday added successfully.");
            }
        }

        private static async Task<IResult> UpdateById(HttpRequest request, Store store)
        {
            (Holiday sent, List<string> errors) = await ReadForm(request);
            lock (store.Gate)
            {
                Holiday holiday = store.Data.Holidays.FirstOrDefault(h => h.Id == sent.Id);
                if (holiday == null)
                {
                    return Answer.Fail(StatusCodes.Status404NotFound, "Holiday not found.");
                }

                Check(store, sent, errors);
                if (errors.Count > 0)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, errors);
                }

                holiday.Title = sent.Title;
                holiday.Date = sent.Date;
                holiday.Colour = sent.Colour;
                holiday.Image = sent.Image ?? holiday.Image;
                return Answer.Ok(true, "Holiday updated successfully.");
            }
        }

        private static IResult DeleteById(int id, Store store)
        {
            lock (store.Gate)
            {
                return store.Data.Holidays.RemoveAll(h => h.Id == id) == 0
                    ? Answer.Fail(StatusCodes.Status404NotFound, "Holiday not found.")
                    : Answer.Ok(true, "Holiday deleted successfully.");
            }
        }

        /// <summary>The holiday the form sends (Id, Title, Date, Colour, Image) and what is wrong with its parts.</summary>
        private static async Task<(Holiday, List<string>)> ReadForm(HttpRequest request)
        {
            var errors = new List<string>();
            var holiday = new Holiday();
            if (!request.HasFormContentType)
            {
                errors.Add("The holiday must be sent as a form.");
                return (holiday, errors);
            }

            IFormCollection form = await request.ReadFormAsync();
            int.TryParse(form["Id"], out int id);
            holiday.Id = id;
            holiday.Title = form["Title"].ToString().Trim();
            holiday.Colour = string.IsNullOrWhiteSpace(form["Colour"]) ? "lightbg_01" : form["Colour"].ToString().Trim();
            if (DateTime.TryParseExact(form["Date"], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                holiday.Date = date;
            }
            else
            {
                errors.Add("Date is required (yyyy-MM-dd).");
            }

            IFormFile image = form.Files.GetFile("Image");
            if (image != null)
            {
                if (!(image.ContentType ?? string.Empty).StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                {
                    errors.Add("Image must be a picture (PNG, JPEG or GIF).");
                }
                else if (image.Length > MaxImageBytes)
                {
                    errors.Add($"Image must be at most {MaxImageBytes} bytes.");
                }
                else
                {
                    using var memory = new MemoryStream();
                    await image.CopyToAsync(memory);
                    holiday.Image = Convert.ToBase64String(memory.ToArray());
                }
            }

            return (holiday, errors);
        }

        /// <summary>Adds the store's objections: a title, and one holiday a day (Gate held).</summary>
        private static void Check(Store store, Holiday sent, List<string> errors)
        {
            if (string.IsNullOrEmpty(sent.Title))
            {
                errors.Add("Title is required.");
            }

            Holiday same = store.Data.Holidays.FirstOrDefault(h => h.Id != sent.Id && h.Date.Date == sent.Date.Date);
            if (same != null && sent.Date != default)
            {
                errors.Add($"{same.Title} is already on {sent.Date:dd-MM-yyyy}.");
            }
        }
    }
}
