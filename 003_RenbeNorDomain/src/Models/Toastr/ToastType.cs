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
        DangerTransparent
    }
}
