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
        DangerTransparent,
        /// <summary>Other spellings the pages use for the same kinds.</summary>
        Failed = Error,
        ERROR = Error,
        error = Error,
        SUCCESS = Success,
        success = Success,
        warning = Warning,
        /// <summary>The names the add-status panel uses for Error and Info.</summary>
        Failure = Error,
        Information = Info,
        /// <summary>The names the project pages use for Error.</summary>
        Danger = Error,
        Fail = Error
    }
}
