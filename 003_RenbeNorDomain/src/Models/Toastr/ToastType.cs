namespace RenbeNor.Domain.Models.Toastr
{
    public enum ToastType
    {
        /// <summary>
        /// The numbers follow declaration order, so add new members only at the end.
        /// </summary>
        Primary,
        Secondary,
        Success,
        Error,
        Warning,
        Info,
        Dark,
        /// <summary>The names the add-status panel uses for Error and Info.</summary>
        Failure = Error,
        Information = Info,
        /// <summary>The names the project pages use for Error.</summary>
        Danger = Error,
        Fail = Error,
        DangerTransparent = Dark + 1
    }
}
