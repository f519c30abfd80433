using Microsoft.AspNetCore.Components;
using RenbeNor.Application.Interfaces.IServices.IAccountService;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Account;

/// <summary>
/// Asks the backend to mail a password reset link that leads to /account/resetpassword.
/// </summary>
[Route("/account/forgotpassword")]
public partial class ForgotPasswordPage : ComponentBase
{
    private ForgotPasswordModel forgotPasswordModel = new ForgotPasswordModel();

    [Inject]
    private IAccountService accountService { get; set; }

    [Inject]
    private ToastService ToastService { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    private async Task HandleValidSubmit()
    {
        // The mailed link starts with DomainName, so it is this app's own address.
        forgotPasswordModel.DomainName = NavigationManager.BaseUri;
        var response = await accountService.ForgotPassword(forgotPasswordModel);

        // ForgotPassword answers the email as Model on success and null or empty otherwise.
        ToastService.ShowToast(string.Join(", ", response.Message), string.IsNullOrEmpty(response.Model) ? ToastType.Error : ToastType.Success);
    }
}
