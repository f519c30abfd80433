/*
 * Account operations the pages call, each answering with a ResponseModel1 envelope whose Model and
 * Message the page reads.
 */
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Account;

namespace RenbeNor.Application.Interfaces.IServices.IAccountService
{
    public interface IAccountService
    {
        Task<ResponseModel1<string>> AuthenticateAsync(LoginModel login);
        Task<ResponseModel1<string>> ChangePassword(ChangePasswordVM changePassword);
        Task<ResponseModel1<string>> ForgotPassword(ForgotPasswordModel forgotPassword);
        Task Logout();
        Task<ResponseModel1<string>> RegisterAsync(RegisterVM register);
        Task<ResponseModel1<string>> ResetPassword(ResetPassword resetPassword);
        /// <summary>
        /// ResetPasswordPage calls this first and reads Model.Email; a null Model means the token
        /// was refused.
        /// </summary>
        Task<ResponseModel1<ValidateTokenResponse>> ValidateToken(ValidateToken token);
    }
}
