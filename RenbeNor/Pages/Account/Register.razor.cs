/*
 * Registration page for a Blazor app. On start it loads the departments and wraps `registerModel`
 * in an `EditContext`. Changing the department loads that department's designations. A chosen
 * profile image is shrunk and shown as a preview only if a JavaScript check finds a face. On
 * submit the form is validated, `Years` and `Months` are combined into `TotalExperience`, and the
 * model is mapped to `RegisterVM` for the account service. Service failures and thrown exceptions
 * are shown as error toasts rather than passed on.
 */
using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using RenbeNor.Application.Interfaces.IServices.IAccountService;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IDesignation;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Designations;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.Account;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Account;

[Route($"/account/register")]
public partial class Register : ComponentBase
{
    /// <summary>
    /// Used together with `FieldToToggle`, so only one password field is revealed at a time.
    /// </summary>
    private bool ShowPassword { get; set; } = false;
    public int SelectedDepartmentId { get; set; }
    private List<DepartmentModel> departments { get; set; } = new List<DepartmentModel>();
    private List<DesignationModel> designations { get; set; } = new List<DesignationModel>();
    private RegisterModel registerModel = new RegisterModel();

    /// <summary>
    /// Holds a base64 data URL for the image preview, or null when no image is chosen.
    /// </summary>
    private string profileImageUrl;
    /// <summary>
    /// Filled in by `GenerateEmployeeNumber`; it stays null until a designation is set.
    /// </summary>
    private string empPlaceholder;
    private bool isLoading = false;
    private bool isChecked = false;
    private EditContext editContext;

    #region Injections

    [Inject]
    private IMapper mapper { get; set; }

    [Inject]
    private IAccountService accountService { get; set; }

    [Inject]
    private IDepartmentService departmentService { get; set; }

    [Inject]
    private IDesignationService designationService { get; set; }

    [Inject]
    private ToastService ToastService { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    protected IJSRuntime jSRuntime { get; set; }

    #endregion Injections

    protected override async Task OnInitializedAsync()
    {
        // `HandleValidSubmit` validates through this context, so this line must run before any
        // submit.
        editContext = new EditContext(registerModel);
        isChecked = false;

        try
        {
            var response = await departmentService.GetDepartmentsAsync();
            // A null `Model` becomes an empty list, so the markup can loop over it without a null
            // check.
            departments = response.Model ?? new List<DepartmentModel>();

            if (departments.Any())
            {
                var firstDepartment = departments.FirstOrDefault();
                // Only the first department's `selected` flag is cleared; the other entries keep
                // the values the service returned.
                firstDepartment.selected = false;
            }
        }
        catch (Exception ex)
        {
            ToastService.ShowToast(ex.Message ?? "", ToastType.Error);
        }
    }

    /// <summary>
    /// Clicking the same field again toggles it, while clicking a different field moves visibility
    /// there and shows it. For example, 'p','p' shows then hides; 'p','c' shows 'p' then shows 'c'.
    /// </summary>
    private void TogglePasswordVisibility(char field)
    {
        if (FieldToToggle == field)
        {
            ShowPassword = !ShowPassword;
        }
        else
        {
            this.FieldToToggle = field;
            ShowPassword = true;
        }
    }
    /// <summary>
    /// Starts as '\0', so the first call with any real field character takes the else branch and
    /// shows that field.
    /// </summary>
    private char FieldToToggle { get; set; }

    private void EnableButton()
    {
        isChecked = !isChecked;
        StateHasChanged();
    }

    public async Task RegistrationLogic(RegisterModel register)
    {
        try
        {
            RegisterVM registerDto = mapper.Map<RegisterVM>(register);
            var response = await accountService.RegisterAsync(registerDto);

            // A non-null `Model` counts as success: the form is reset and the user is sent to the
            // root page.
            if (response.Model != null)
            {
                ToastService.ShowToast(response.Message, ToastType.Success);
                registerModel = new RegisterModel();
                NavigationManager.NavigateTo("/", false, false);
            }
            else
            {
                ToastService.ShowToast(string.Join(", ", response.Message), ToastType.Error);
            }

            StateHasChanged();
        }
        catch (Exception ex)
        {
            ToastService.ShowToast(ex.Message ?? "", ToastType.Error);
        }
    }

    private async Task HandleValidSubmit()
    {
        bool isValidate = editContext.Validate();

        if (isValidate)
        {
            // Experience is stored in months, e.g. Years 2 and Months 5 give 2*12+5 = 29.
            registerModel.TotalExperience = (Years * 12) + Months;
            await RegistrationLogic(registerModel);
        }
        else
        {
            editContext.NotifyValidationStateChanged();
            StateHasChanged();
        }
    }

    private async Task HandleSelected(InputFileChangeEventArgs e)
    {
        isLoading = true;
        await ConvertBase64ToStream(e);
        isLoading = false;
    }

    private async Task ConvertBase64ToStream(InputFileChangeEventArgs e)
    {
        var imageFile = e.File;
        if (imageFile != null)
        {
            // The image is re-encoded as PNG within 200x200 before it is read into memory.
            var resizedImageFile = await imageFile.RequestImageFileAsync("image/png", 200, 200);
            // The read limit is set to the resized file's own size, so the stream accepts the
            // whole file.
            using var stream = resizedImageFile.OpenReadStream(resizedImageFile.Size);
            var buffer = new byte[resizedImageFile.Size];
            int totalRead = 0;
            // `ReadAsync` may return fewer bytes than asked for, so reading loops until the buffer
            // is full or the stream returns 0.
            while (totalRead < buffer.Length)
            {
                int read = await stream.ReadAsync(buffer, totalRead, buffer.Length - totalRead);
                if (read == 0) break;
                totalRead += read;
            }

            var base64Image = $"data:{e.File.ContentType};base64,{Convert.ToBase64String(buffer)}";
            // Calls a JavaScript function named `detectHumanFace` that must exist on the page; if
            // it returns false, no preview or image is stored.
            bool isHumanFaceDetected = await jSRuntime.InvokeAsync<bool>("detectHumanFace", base64Image);

            if (!isHumanFaceDetected)
            {
                ToastService.ShowToast("No human face detected. Please upload a valid image.", ToastType.Error);
                return;
            }

            // The model keeps the file that was uploaded, while the preview uses the resized
            // bytes.
            registerModel.ProfileImage = e.File;
            profileImageUrl = base64Image;
        }
    }

    private void RemoveImage()
    {
        // Both the preview and registerModel.ProfileImage are cleared.
        profileImageUrl = null;
        registerModel.ProfileImage = null;
        StateHasChanged();
    }

    /// <summary>
    /// Sets `DepartmentId` before the fetch, so it is updated even if the designation lookup
    /// throws; the id passed in is returned unchanged.
    /// </summary>
    private async Task<int> OnchangeDep(int id)
    {
        try
        {
            registerModel.DepartmentId = id;
            var response = await designationService.GetAllDesignationAsync(id);
            designations = response.Model ?? new List<DesignationModel>();
        }
        catch (Exception ex)
        {
            ToastService.ShowToast(ex.Message ?? "", ToastType.Error);
        }

        return id;
    }

    public void GenerateEmployeeNumber()
    {
        // `Random.Next`'s upper bound is exclusive, so Trainee and Stipend get 1000–9999, and
        // other designations get "EMP" followed by 100000–999998.
        if (registerModel.Designation == "Trainee" || registerModel.Designation == "Stipend")
        {
            Random random = new Random();
            int randomNumber = random.Next(1000, 10000);
            empPlaceholder = $"{randomNumber}";
        }
        else if (registerModel.Designation != null)
        {
            Random random = new Random();
            int randomNumber = random.Next(100000, 999999);
            empPlaceholder = $"EMP{randomNumber}";
        }
    }

    /// <summary>
    /// Whole years of experience, added to `Months` as `Years*12` in `HandleValidSubmit`.
    /// </summary>
    public int Years { get; set; }

    public int Months { get; set; }

}
