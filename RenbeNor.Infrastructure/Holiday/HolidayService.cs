/*
 * Sends holiday create, read, update and delete requests to a remote API through the ApiService
 * helpers. Create and update post the holiday as multipart form data with title, date, colour and
 * an optional image file, and update adds an Id field. Reads let failures reach the caller. Add,
 * delete and update turn an exception into a response carrying an error message and a zero or
 * false model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using RenbeNor.Application.Interfaces.IServices.IHoliday;
using RenbeNor.Domain.Models.Holiday;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Infrastructure.Common;


namespace RenbeNor.Infrastructure.Services.Holiday;

public class HolidayService : ApiService, IHolidayService
{
    /// <summary>
    /// The factory is kept in a public field as well as being passed to the base class.
    /// </summary>
    public readonly IHttpClientFactory _httpClientFactory;
    public HolidayService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
        _httpClientFactory = httpClientFactory;
    }
    //All Holiday Services
    public async Task<ResponseModel<int>> AddHolidayAsync(HolidayUpSertModel holidayModel)
    {

        try
        {
            var endpoint = "Holiday/Add";
            var formDataContent = new MultipartFormDataContent();

            // Null text fields are sent as empty strings so every form part is present. The date
            // is formatted as a four-digit year, month and day joined by hyphens.
            formDataContent.Add(new StringContent(holidayModel.Title ?? ""), "Title");
            formDataContent.Add(new StringContent(holidayModel.Date?.ToString("yyyy-MM-dd") ?? ""), "Date");
            formDataContent.Add(new StringContent(holidayModel.Colour ?? ""), "Colour");
            if (holidayModel.Image != null)
            {
                // The upload is buffered fully into memory, then sent with its own content type
                // and file name under the Image field.
                var byteArrayContent = new ByteArrayContent(await ConvertToByteArrayAsync(holidayModel.Image));
                byteArrayContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(holidayModel.Image.ContentType);
                formDataContent.Add(byteArrayContent, "Image", holidayModel.Image.FileName);
            }

            return await PostFormDataAsync<HolidayUpSertModel, int>(endpoint, formDataContent, CancellationToken.None);
        }
        catch (Exception)
        {
            // Any failure, including one while reading the image, returns Model 0 with a fixed
            // message; the exception text is dropped.
            return new ResponseModel<int>
            {
                Message = new List<string> { "An error occurred while adding the holiday." },
                Model = 0
            };
        }

    }
    /// <summary>
    /// Copies the whole upload into a MemoryStream and returns its bytes; the stream is disposed on
    /// exit.
    /// </summary>
    private async Task<byte[]> ConvertToByteArrayAsync(IFormFile file)
    {
        using (var memoryStream = new MemoryStream())
        {
            await file.CopyToAsync(memoryStream);
            return memoryStream.ToArray();
        }
    }

    public async Task<ResponseModel<bool>> DeleteHolidayAsync(int id)
    {
        try
        {
            var endpoint = $"Holiday/DeleteById?id={id}";
            return await DeleteAsync<bool>(endpoint, CancellationToken.None);
        }
        catch (Exception)
        {
            // A failed delete returns false with a fixed message instead of throwing.
            return new ResponseModel<bool>
            {
                Message = new List<string> { "An error occurred while deleting the holiday." },
                Model = false
            };
        }

    }

    public async Task<ResponseModel<List<HolidayModel>>> GetAllHolidayAsync(int year)
    {
        try
        {
            // The year goes in the query string; exceptions are rethrown to the caller.
            var endpoint = $"Holiday/GetAll?year={year}";
            return await GetAsync<List<HolidayModel>>(endpoint, CancellationToken.None);

        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    public async Task<ResponseModel<HolidayModel>> GetAllHolidayByIdAsync(int id)
    {
        try
        {
            // The query key here is Id, while DeleteHolidayAsync sends id.
            var endpoint = $"Holiday/GetById?Id={id}";
            return await GetAsync<HolidayModel>(endpoint, CancellationToken.None);

        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    public async Task<ResponseModel<bool>> UpdateHolidayAsync(HolidayUpSertModel holidayModel)
    {
        try
        {
            var endpoint = "Holiday/UpdateById";
            var formDataContent = new MultipartFormDataContent();

            // Append form data fields
            formDataContent.Add(new StringContent(holidayModel.Id?.ToString() ?? ""), "Id");
            formDataContent.Add(new StringContent(holidayModel.Title ?? ""), "Title");
            formDataContent.Add(new StringContent(holidayModel.Date?.ToString("yyyy-MM-dd") ?? ""), "Date");
            formDataContent.Add(new StringContent(holidayModel.Colour ?? ""), "Colour");

            // Append image if available
            if (holidayModel.Image != null)
            {
                // Unlike AddHolidayAsync, the image is streamed from the upload rather than first
                // buffered into a byte array.
                var byteArrayContent = new StreamContent(holidayModel.Image.OpenReadStream());
                byteArrayContent.Headers.ContentType =
                    new System.Net.Http.Headers.MediaTypeHeaderValue(holidayModel.Image.ContentType);
                formDataContent.Add(byteArrayContent, "Image", holidayModel.Image.FileName);
            }

            // Send request
            return await PutFormDataAsync<MultipartFormDataContent, bool>(endpoint, formDataContent, CancellationToken.None);
        }
        catch (Exception ex)
        {
            // Unlike AddHolidayAsync, the exception message is appended to the error text returned
            // to the caller.
            return new ResponseModel<bool>
            {
                Message = new List<string> { "An error occurred while updating the holiday: " + ex.Message },
                Model = false
            };
        }
    }
}
