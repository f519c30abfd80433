/*
 * The four screen corners where a toast can appear.
 */
namespace RenbeNor.Domain.Models.Toastr
{
    public enum ToastPlacement
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
