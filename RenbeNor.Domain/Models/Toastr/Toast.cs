/*
 * One toast notification: its kind, text, whether it shows, and a System.Timers.Timer attached to
 * it.
 */
namespace RenbeNor.Domain.Models.Toastr
{
    public class Toast
    {
        public ToastType Type { get; set; }
        public string Message { get; set; }
        public bool IsVisible { get; set; }
        public System.Timers.Timer Timer { get; set; }
    }
}
