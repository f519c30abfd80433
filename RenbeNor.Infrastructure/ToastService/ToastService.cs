using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using RenbeNor.Domain.Models.Toastr;

namespace RenbeNor.Infrastructure.Services.ToastService
{
    /// <summary>
    /// Keeps toasts in memory and raises OnChange whenever the list or a toast's visibility
    /// changes.
    /// </summary>
    public class ToastService
    {
        private List<Toast> Toasts { get; set; } = new List<Toast>();
        private readonly object _toastsLock = new object();
        public event Action OnChange;
        private readonly IJSRuntime _jsRuntime;
        public ToastService(IJSRuntime jsRuntime)
        {
            _jsRuntime = jsRuntime;
        }
        /// <summary>
        /// Only a List&lt;string&gt; or a single string adds toasts. Any other type adds nothing
        /// but still raises OnChange.
        /// </summary>
        public void ShowToast(object messages, ToastType type = ToastType.Error)
        {
            if (messages is List<string> stringMessages)
            {
                foreach (var message in stringMessages)
                {
                    AddToast(message, type);
                }
            }
            else if (messages is string singleMessage)
            {
                AddToast(singleMessage, type);
            }
            NotifyStateChanged();
        }


        private void AddToast(string message, ToastType type)
        {
            var toast = new Toast { Type = type, Message = message, IsVisible = true };
            lock (_toastsLock)
            {
                Toasts.Add(toast);
            }
            // Each toast starts hiding 2000 ms after it is added. Elapsed runs on a thread-pool
            // thread, so OnChange handlers may run off the UI thread.
            var timer = new System.Timers.Timer(2000);
            // The timer is disposed in HideToast about 1 s after the first tick, which is before
            // its 2 s repeat would fire.
            timer.Elapsed += async (sender, args) => { await HideToast(toast, timer); };
            timer.Start();
        }

        /// <summary>
        /// Hiding happens in two steps. The toast is marked invisible first so the page can react,
        /// and it is removed from the list 1000 ms later.
        /// </summary>
        private async Task HideToast(Toast toast, System.Timers.Timer timer)
        {
            toast.IsVisible = false;
            NotifyStateChanged();
            // The page may not define a JavaScript function named hideToast; the call then throws,
            // which is ignored so that the timer is still disposed and the toast removed.
            try
            {
                await _jsRuntime.InvokeVoidAsync("hideToast");
            }
            catch (Exception)
            {
            }
            await Task.Delay(1000);
            timer.Dispose();
            RemoveToast(toast);
        }

        /// <summary>
        /// Removes the toast under the list's lock, since the timers remove toasts off the render
        /// thread, and tells the page.
        /// </summary>
        public void RemoveToast(Toast toast)
        {
            lock (_toastsLock)
            {
                Toasts.Remove(toast);
            }
            NotifyStateChanged();
        }

        private void NotifyStateChanged() => OnChange?.Invoke();
        /// <summary>
        /// Returns a copy of the list, taken under its lock, so the timer callbacks cannot change it
        /// while callers hold it; RemoveToast takes one out.
        /// </summary>
        public List<Toast> GetToasts()
        {
            lock (_toastsLock)
            {
                return new List<Toast>(Toasts);
            }
        }
    }
}
