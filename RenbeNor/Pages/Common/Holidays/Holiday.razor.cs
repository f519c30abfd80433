/*
 * Backs an authorized page at /Holiday that lists the current year's holidays from the holiday
 * service and lets the user add, edit and delete them through modals that JavaScript calls close.
 * Edit state lives in holidayModel. OnClickAdd or OnClickUpdate resets it, and SelectColor and
 * HandleFileUpload fill in its colour and image. UpsertHoliday turns the picked browser file into
 * an IFormFile and sends an add or an update, chosen by Id. It then reloads the year's list and
 * closes the edit modal; DeleteHoliday follows the same reload-and-close path after a delete.
 * Service failures and exceptions become error toasts.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Internal;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Common.Holidays
{
    [Authorize]
    [Layout(typeof(Layout.Manager._managerLayout))]
    [Route("/Holiday")]
    public partial class Holiday : ComponentBase
    {
        [Microsoft.AspNetCore.Components.Inject] private RenbeNor.Application.Interfaces.IServices.IHoliday.IHolidayService holidayService { get; set; } = null;

        /// <summary>
        /// Starts empty so the page can render before the first load finishes.
        /// </summary>
        public List<RenbeNor.Domain.Models.Holiday.HolidayModel> HolidaysList { get; set; } = new List<RenbeNor.Domain.Models.Holiday.HolidayModel>();

        /// <summary>
        /// CSS class names the colour picker offers. selectedColor marks the highlighted one and is
        /// kept equal to holidayModel.Colour by SelectColor, OnClickUpdate and OnClickAdd.
        /// </summary>
        private List<string> colorOptions = new List<string> { "lightbg_01", "lightbg_02", "lightbg_03", "lightbg_04", "lightbg_05", "lightbg_06" };
        private string selectedColor = "lightbg_01";
        [Inject] private ToastService ToastService { get; set; }
        [Microsoft.AspNetCore.Components.Inject] public Microsoft.JSInterop.IJSRuntime jSRuntime { get; set; }
        public int selectedDeleteid { get; set; }
        /// <summary>
        /// Base64 preview of a newly picked image, or the stored Image string of the holiday being
        /// edited.
        /// </summary>
        public string selectedImage { get; set; }
        protected override async Task OnInitializedAsync()
        {
             // currentYear is fixed to DateTime.Now when the component is created, so the page
             // shows the year it was opened in.
             var response =  await holidayService.GetAllHolidayAsync(currentYear.Year);
            // A null or empty answer leaves the initial empty list in place.
            if (response?.Model?.Any() == true)
            {
                HolidaysList = response.Model;
            }

            StateHasChanged();
        }

        private void SelectColor(string colorClassName)
        {
            selectedColor = colorClassName;
            holidayModel.Colour = selectedColor;
            Console.WriteLine("Selected color: " + selectedColor);
             }
        /// <summary>
        /// CSS class for the drop zone, set while a file is dragged over it and cleared when the
        /// drag leaves.
        /// </summary>
        private string dropClass = string.Empty;

        private void HandleDragEnter() => dropClass = "dropzone-drag";
        private void HandleDragLeave() => dropClass = string.Empty;

       
      

        private async Task HandleFileUpload(InputFileChangeEventArgs e)
        {
            var file = e.File;
            if (file != null)
            {
                using var memoryStream = new MemoryStream();
                // Files above 512000 bytes (500 KiB) make OpenReadStream throw, and the file is then
                // rejected with the earlier pick kept; the preview string is only set for files
                // within that limit.
                try
                {
                    await file.OpenReadStream(maxAllowedSize: 512000).CopyToAsync(memoryStream);
                }
                catch (IOException)
                {
                    this.ToastService.ShowToast("The image must not be larger than 500 KB.", RenbeNor.Domain.Models.Toastr.ToastType.Warning);
                    return;
                }
                var imageData = memoryStream.ToArray();
                selectedImage=Convert.ToBase64String(imageData);
                }
            // The browser file itself is kept, not the bytes read above. It is read a second time
            // at save time by ConvertToIFormFileAsync.
            holidayModel.Image = file;
            
        }

        /// <summary>
        /// Clears only the image to be sent; selectedImage keeps its preview.
        /// </summary>
        private void RemoveFile(IBrowserFile file)
        {
           
            holidayModel.Image = null;
        }
        /// <summary>
        /// Bound from posted form data under the name "holiday".
        /// </summary>
        [Microsoft.AspNetCore.Components.SupplyParameterFromForm(Name = "holiday")]
        public InputModel holidayModel { get; set; } = new();
        public DateTime currentYear { get; set; } = DateTime.Now;

        /// <summary>
        /// Copies the chosen card into a fresh InputModel. Image is not copied, so an edit sends a
        /// file only if a new one is picked.
        /// </summary>
        private void OnClickUpdate(RenbeNor.Domain.Models.Holiday.HolidayModel selectedholidayModel)
        {
            holidayModel = new InputModel();

            holidayModel.Id = selectedholidayModel.Id;
            holidayModel.Date = selectedholidayModel.Date;
            holidayModel.Title = selectedholidayModel.Title;
            holidayModel.Colour = selectedholidayModel.Colour;
            selectedColor = holidayModel.Colour;
            selectedImage = selectedholidayModel.Image;
        }

        /// <summary>
        /// Id keeps its default of 0, which UpsertHoliday treats as an add.
        /// </summary>
        private void OnClickAdd()
        {
            holidayModel = new InputModel();
            holidayModel.Colour = "lightbg_01";
            holidayModel.Date = DateTime.Now;
            selectedColor = "lightbg_01";
            selectedImage = "";
        }

        public async Task UpsertHoliday()
        {
            try
            {
                // A null Image or a failed read gives a null file, and the holiday is then saved
                // without one.
                var imageFile = await ConvertToIFormFileAsync(holidayModel.Image);
                var holidayModelNew = new RenbeNor.Domain.Models.Holiday.HolidayUpSertModel
                {
                    Id = holidayModel.Id,
                    Date = holidayModel.Date,
                    Colour = holidayModel.Colour,
                    Title = holidayModel.Title,
                    Image = imageFile
                };

                // Id 0 (a fresh InputModel) means add; any positive Id means update.
                // A refused save answers with its message, which is shown while the modal stays open.
                if (holidayModelNew.Id>0)
                {
                   var updated = await holidayService.UpdateHolidayAsync(holidayModelNew);
                   if (!updated.Model)
                   {
                       this.ToastService.ShowToast(updated.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
                       return;
                   }
                }
                else {
                    var added = await holidayService.AddHolidayAsync(holidayModelNew);
                    // An add counts as refused when the returned Model is 0 or less.
                    if (added.Model <= 0)
                    {
                        this.ToastService.ShowToast(added.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
                        return;
                    }
                }

                // The list is replaced whenever the reload answers, so a year left empty by an edit
                // shows no cards.
                var response = await holidayService.GetAllHolidayAsync(currentYear.Year);
                if (response?.Model != null)
                {
                    HolidaysList = response.Model;
                }
                this.ToastService.ShowToast("Updated", RenbeNor.Domain.Models.Toastr.ToastType.Success);
                StateHasChanged();
                // Reached only after a successful save and reload; on an exception the catch shows
                // the message and the modal stays open.
                await jSRuntime.InvokeVoidAsync("closeEditModal");
             }
            catch (Exception ex)
            {
                this.ToastService.ShowToast(ex.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
            }
        }

       /// <summary>
       /// The delete's result is not inspected, so the success toast shows whenever the calls
       /// complete without throwing.
       /// </summary>
       async public void DeleteHoliday(int id)
        {
            try
            {
               await holidayService.DeleteHolidayAsync(id);
                var response = await holidayService.GetAllHolidayAsync(currentYear.Year);
                if (response?.Model != null)
                {
                    HolidaysList = response.Model;
                }
                this.ToastService.ShowToast("Deleted", RenbeNor.Domain.Models.Toastr.ToastType.Success);
                StateHasChanged();
                // The delete modal is closed only on this success path.
                await jSRuntime.InvokeVoidAsync("closeDeleteModal");

            }
            catch (Exception ex)
            { this.ToastService.ShowToast(ex.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error); }
        }

        /// <summary>
        /// Reads the picked file into memory under the same 512000-byte limit as the upload
        /// handler. It wraps the bytes in a FormFile whose name and file name are both
        /// browserFile.Name. Any exception, such as an oversized file, returns null instead of
        /// propagating.
        /// </summary>
        private async Task<IFormFile?> ConvertToIFormFileAsync(IBrowserFile browserFile)
        {
            try
            {
                if (browserFile != null)
                {
                    var memoryStream = new MemoryStream();
                    await browserFile.OpenReadStream(512000).CopyToAsync(memoryStream);
                    // Rewinds after the copy so the stream starts at its first byte, matching the
                    // offset 0 and full length given to FormFile.
                    memoryStream.Position = 0;

                    var formFile = new FormFile(memoryStream, 0, memoryStream.Length, browserFile.Name, browserFile.Name)
                    {
                        Headers = new HeaderDictionary(),
                        ContentType = browserFile.ContentType
                    };

                    return formFile;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads up to 512000 bytes of the file and returns them as a base64 string. A null file
        /// throws ArgumentNullException.
        /// </summary>
        private async Task<string> ConvertBrowserFileToBase64Async(IBrowserFile file)
        {
            if (file == null)
                throw new ArgumentNullException(nameof(file), "File cannot be null");

            using (var memoryStream = new MemoryStream())
            {
                await file.OpenReadStream(512000).CopyToAsync(memoryStream);
                var imageData = memoryStream.ToArray();
                return Convert.ToBase64String(imageData);
            }
        }
    }
}
