/*
 * Builds a login page by hand in the Blazor render tree: an EditForm bound to a LoginModel, with
 * email and password fields, a show-password toggle and a loader overlay. When the form passes
 * validation, OnValidSubmit calls Login. Login checks the email with a regex and then asks the
 * account service to authenticate. On success it navigates home and shows a success toast; on
 * failure it marks fields invalid and shows an error toast. BuildFormContent and the input-change
 * handlers share the IsEmailValid and IsPasswordValid flags: a false flag swaps the bound
 * InputText for a plain input with an "invalid" class, and typing into that input sets the flag
 * back to true.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Application.Interfaces.IServices.IAccountService;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Auth;


namespace RenbeNor.Pages.Account;

[Layout(typeof(_Layout))]
[Route("/account/login")]
public class LoginPage : ComponentBase
{
    [Inject]
    private IAccountService AuthenticationService { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    private ToastService ToastService { get; set; }

    private string? ErrorMessage { get; set; }

    public LoginModel Model { get; set; } = new();

    /// <summary>
    /// Flips the password input between type "text" and "password" and switches the eye icon class,
    /// in both the valid and invalid branches.
    /// </summary>
    private bool ShowPassword { get; set; } = false;


    /// <summary>
    /// Starts true so the first render uses the bound InputText; Login sets it false after a failed
    /// attempt, and OnPasswordInputChange resets it.
    /// </summary>
    private bool IsPasswordValid { get; set; } = true;

    private bool IsEmailValid { get; set; } = true;

    /// <summary>
    /// When true, the global-loader1 overlay is rendered with inline display block; otherwise it is
    /// display none.
    /// </summary>
    public bool isloading{ get; set; } = false;




    /// <summary>
    /// EditForm calls this only after DataAnnotations validation succeeds. Login catches its own
    /// exceptions, so this catch only shows the raw message of anything that still escapes.
    /// </summary>
    private async Task OnValidSubmit()
    {
        try
        {
            await Login(Model);
        }
        catch (Exception ex)
        {
            ToastService.ShowToast(ex.Message, ToastType.Error);
        }
    }

    private void TogglePasswordVisibility()
    {
        ShowPassword = !ShowPassword;
    }

    /// <summary>
    /// Sends a request only when the email passes ValidateEmail. The outcome is decided by whether
    /// the returned Model is null, and on failure the message text picks which field gets the red
    /// border.
    /// </summary>
    private async Task Login(LoginModel model)
    {
        try
        {
            bool isValidEmail = ValidateEmail(model.Email);
            // A malformed email stops here with a warning toast; the validity flags are left as
            // they were and the service is never called.
            if (!isValidEmail)
            {
                ToastService.ShowToast("Please enter a valid email address.", ToastType.Warning);
                return;
            }

            var user = await AuthenticationService.AuthenticateAsync(model);

            if (user.Model != null)
            {
                // Arguments are forceLoad false and replace false, so this is an in-app navigation
                // that adds a history entry.
                NavigationManager.NavigateTo("/", false, false);
                ToastService.ShowToast(user.Message, ToastType.Success);
            }
            else
            {
                // Handle different error scenarios
                if (user.Message.Contains("Please check your email!"))
                {
                    IsEmailValid = false;
                }
                else if (user.Message.Contains("Please check your password!"))
                {
                    // Matched by substring, so a message such as "Please check your password!"
                    // clears only the password flag. Any message matching neither check marks both
                    // fields invalid.
                    IsPasswordValid = false;
                }
                else
                {
                    IsEmailValid = false;
                    IsPasswordValid = false;
                }

                ToastService.ShowToast(user.Message, ToastType.Error);
            }
        }
        catch (Exception ex)
        {
            ToastService.ShowToast("An error occurred: " + ex.Message, ToastType.Error);
        }
    }

    /// <summary>
    /// The plain invalid input has no two-way binding, so the value is copied into Model by hand.
    /// Setting the flag to true makes the next render swap back to the bound InputText.
    /// </summary>
    private void OnPasswordInputChange(ChangeEventArgs e)
    {
        // Update the password and remove the red border on input change
        Model.Password = e.Value.ToString();
        IsPasswordValid = true; // Remove red border when typing
    }
    private void OnEmailInputChange(ChangeEventArgs e)
    {
        // Update the email and remove the red border on input change
        Model.Email = e.Value.ToString();
        IsEmailValid = true; // Remove red border when typing
    }
    /// <summary>
    /// Null or empty input returns false without running the regex; any exception is reported as a
    /// toast and also counts as invalid.
    /// </summary>
    private bool ValidateEmail(string email)
    {
        try
        {
            if (string.IsNullOrEmpty(email))
                return false;

            string pattern = @"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}$";
            return System.Text.RegularExpressions.Regex.IsMatch(email, pattern);
        }
        catch (Exception ex)
        {
            ToastService.ShowToast("An error occurred: " + ex.Message, ToastType.Error);
            return false;
        }
    }

    /// <summary>
    /// Sequence numbers are fixed literals per call site, which Blazor's diffing relies on to match
    /// elements between renders; keep them constant when editing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "login_wrapper");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "login_content");
        builder.AddMarkupContent(4, "<div class=\"login_left\"><div class=\"login_img\"><img src=\"/assets/images/media/backgrounds/miratec.jpg\"></div></div>");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "login_right");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "login_flex_box");
        builder.AddMarkupContent(9, "<div class=\"logo\"><img src=\"/assets/images/brand/3t_logo.png\" class=\"header-brand-img desktop-logo\" alt=\"logo\"></div>");

        builder.OpenComponent<EditForm>(10);
        builder.AddAttribute(11, "Model", Model);
        builder.AddAttribute(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
        builder.AddAttribute(13, "class", "form w-100");
        // The EditContext parameter is ignored; the lambda returns BuildFormContent as a
        // RenderFragment, so the form body reads the component's own state.
        builder.AddAttribute(14, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
        builder.CloseComponent();

        builder.AddMarkupContent(15, "<div class=\"form-row\"><div class=\"form-group\"><p class=\"mb-0\">Don't have an account? <a href=\"/account/register\">Create Account</a></p></div></div>");

        // These three closes end login_flex_box, login_right and login_content in that order, so
        // the loader below sits directly inside login_wrapper.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "id", "global-loader1");
        // An inline style outranks the stylesheet rule, so this display value replaces the display
        // flex set for #global-loader1 below.
        builder.AddAttribute(18, "style", "display: " + (isloading ? "block" : "none") + ";");
        builder.AddMarkupContent(19, "<img src=\"../assets/images/loader.svg\" class=\"loader-img\" alt=\"Loader\">");
        builder.CloseElement();

        builder.CloseElement();

        // The password input's 40px right padding leaves room for the toggle icon, which is
        // absolutely placed 10px from the right edge of password-wrapper.
        builder.AddMarkupContent(20,
            "<style>\n" +
            "    #global-loader1 {\n" +
            "        position: fixed;\n" +
            "        top: 0;\n" +
            "        left: 0;\n" +
            "        width: 100%;\n" +
            "        height: 100%;\n" +
            "        background-color: rgba(255, 255, 255, 0.7); /* semi-transparent white */\n" +
            "        display: flex;\n" +
            "        justify-content: center;\n" +
            "        align-items: center;\n" +
            "        z-index: 9999; /* Ensure it's above other elements */\n" +
            "    }\n\n" +
            "    .password-wrapper {\n" +
            "        position: relative;\n" +
            "        display: flex;\n" +
            "        align-items: center;\n" +
            "    }\n\n" +
            "    .password-input {\n" +
            "        width: 100%;\n" +
            "        padding-right: 40px;\n" +
            "    }\n\n" +
            "    .password-toggle-icon {\n" +
            "        position: absolute;\n" +
            "        right: 10px;\n" +
            "        cursor: pointer;\n" +
            "        font-size: 18px;\n" +
            "        color: #fff;\n" +
            "    }\n" +
            "</style>");
    }

    /// <summary>
    /// DataAnnotationsValidator comes first so the ValidationMessage components and the
    /// valid-submit check use LoginModel's data annotations.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        // Email field
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "form-row");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "form-group");
        builder.AddMarkupContent(5, "<label>Email <span class=\"text-danger\">*</span></label>");

        // The two branches use different sequence numbers and element kinds, so switching the flag
        // makes the diff replace one input with the other rather than patch it.
        if (!IsEmailValid)
        {
            builder.OpenElement(6, "input");
            builder.AddAttribute(7, "type", "email");
            builder.AddAttribute(8, "id", "email");
            builder.AddAttribute(9, "class", "form-control invalid");
            builder.AddAttribute(10, "value", Model.Email);
            builder.AddAttribute(11, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnEmailInputChange));
            builder.CloseElement();
        }
        else
        {
            builder.OpenComponent<InputText>(12);
            builder.AddAttribute(13, "type", "email");
            builder.AddAttribute(14, "id", "email");
            builder.AddAttribute(15, "class", "form-control");
            builder.AddAttribute(16, "Value", Model.Email);
            // ValueChanged writes back into Model, and ValueExpression lets InputText find its
            // field in the EditContext for validation state.
            builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)(value => Model.Email = value)));
            builder.AddAttribute(18, "ValueExpression", (Expression<Func<string>>)(() => Model.Email));
            builder.CloseComponent();
        }

        // Rendered in both branches, so annotation errors for Email still appear while the invalid
        // plain input is shown.
        builder.OpenComponent<ValidationMessage<string>>(19);
        builder.AddAttribute(20, "For", (Expression<Func<string>>)(() => Model.Email));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();

        // Password field
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "form-row");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "form-group");
        builder.AddMarkupContent(25, "<div class=\"d-flex justify-content-between\"><label style=\"width:50%\">Password <span class=\"text-danger\">*</span></label><a href=\"/account/forgotpassword\" class=\"forgot_password_section\">Forgot password?</a></div>");

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "password-wrapper");

        // Mirrors the email branch: after a password failure, a plain input with the invalid class
        // and a manual oninput handler replaces the bound InputText.
        if (!IsPasswordValid)
        {
            builder.OpenElement(28, "input");
            builder.AddAttribute(29, "type", ShowPassword ? "text" : "password");
            builder.AddAttribute(30, "id", "password");
            builder.AddAttribute(31, "class", "form-control password-input invalid");
            builder.AddAttribute(32, "value", Model.Password);
            builder.AddAttribute(33, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPasswordInputChange));
            builder.CloseElement();
        }
        else
        {
            builder.OpenComponent<InputText>(34);
            builder.AddAttribute(35, "type", ShowPassword ? "text" : "password");
            builder.AddAttribute(36, "id", "password");
            builder.AddAttribute(37, "class", "form-control password-input");
            builder.AddAttribute(38, "Value", Model.Password);
            builder.AddAttribute(39, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)(value => Model.Password = value)));
            builder.AddAttribute(40, "ValueExpression", (Expression<Func<string>>)(() => Model.Password));
            builder.CloseComponent();
        }

        builder.OpenElement(41, "i");
        builder.AddAttribute(42, "id", "toggle-password");
        builder.AddAttribute(43, "class", "fa " + (ShowPassword ? "fa-eye-slash" : "fa-eye") + " password-toggle-icon");
        // A click toggles ShowPassword; the re-render then updates both the input type and this
        // icon's class.
        builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, TogglePasswordVisibility));
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenComponent<ValidationMessage<string>>(45);
        builder.AddAttribute(46, "For", (Expression<Func<string>>)(() => Model.Password));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();

        // A submit-type button inside the EditForm, so clicking it runs validation and then
        // OnValidSubmit.
        builder.AddMarkupContent(47, "<div class=\"form-row mb-2\"><button id=\"submit-btn\" type=\"submit\" class=\"login100-form-btn btn-primary\">Login</button></div>");
    }


}
