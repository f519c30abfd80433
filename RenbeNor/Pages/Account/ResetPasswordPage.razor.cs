/*
 * Validates the link's token once when the page starts, then either keeps the returned email and
 * copies the token into the form model or keeps the backend's messages as tokenError; the submit
 * relies on that copied token.
 */
using Microsoft.AspNetCore.Components;
using RenbeNor.Application.Interfaces.IServices.IAccountService;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Account;

/// <summary>
/// The page the mailed reset link opens: checks the link's token, then sets the new password.
/// </summary>
[Route("/account/resetpassword")]
public partial class ResetPasswordPage : ComponentBase
{
    /// <summary>
    /// Filled from the link's ?token= query value before OnInitializedAsync runs; null when the
    /// link has none.
    /// </summary>
    [SupplyParameterFromQuery(Name = "token")]
    public string Token { get; set; }

    private ResetPassword resetPasswordModel = new ResetPassword();
    private string email;
    private string tokenError;

    [Inject]
    private IAccountService accountService { get; set; }

    [Inject]
    private ToastService ToastService { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    protected override async Task OnInitializedAsync()
    {
        var response = await accountService.ValidateToken(new ValidateToken { Token = Token });
        if (response.Model != null)
        {
            email = response.Model.Email;
            // The form model only gets the token here, so a submit after a refused token sends
            // none.
            resetPasswordModel.Token = Token;
        }
        else
        {
            // Messages are joined with ", ", so ["Expired", "Invalid"] becomes "Expired, Invalid".
            tokenError = string.Join(", ", response.Message);
        }
    }

    private async Task HandleValidSubmit()
    {
        var response = await accountService.ResetPassword(resetPasswordModel);
        // A non-empty Model means the password was reset; the toast is queued before moving to the
        // login page.
        if (!string.IsNullOrEmpty(response.Model))
        {
            ToastService.ShowToast(string.Join(", ", response.Message), ToastType.Success);
            NavigationManager.NavigateTo("/account/login");
        }
        else
        {
            // On failure the page stays so the user can retry with the same token.
            ToastService.ShowToast(string.Join(", ", response.Message), ToastType.Error);
        }
    }
}
