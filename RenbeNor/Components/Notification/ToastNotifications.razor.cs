/*
 * Displays toast messages held by the injected ToastService in a fixed corner container and keeps
 * them in step with it. On initialization the component subscribes to the service's OnChange
 * event, and Dispose removes that subscription. Each change starts the timers of visible toasts
 * that have one, recomputes the container's z-index and re-renders. A toast leaves when its close
 * button is clicked or its timer elapses: it is marked hidden, removed from the service and the
 * view re-renders. Rendering reads the service list each time and shows at most StackLength
 * toasts.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Components.Notification;


[Route("/toasts")]
public class ToastNotifications : ComponentBase, IDisposable
{
    /// <summary>
    /// Solid alert colour classes built from page CSS variables, plus a white icon fill and a
    /// borderless close button; emitted at the top of every render.
    /// </summary>
    private const string ToastStyles = """
        <style>
            .alert-solid-primary {
                background-color: var(--primary-color);
                color: #fff;
                border-color: var(--primary-color);
            }

            .alert-solid-secondary {
                background-color: rgb(var(--secondary-rgb));
                color: #fff;
                border-color: rgb(var(--secondary-rgb));
            }

            .alert-solid-warning {
                background-color: rgb(var(--warning-rgb));
                color: #fff;
                border-color: rgb(var(--warning-rgb));
            }

            .alert-solid-danger {
                background-color: rgb(var(--danger-rgb));
                color: #fff;
                border-color: rgb(var(--danger-rgb));
            }

            .svg-white {
                fill: #ffffff;
            }

            .btn-close {
                background: none;
                border: none;
                color: inherit;
                cursor: pointer;
            }
        </style>

        """;

    private const string ToastIcon = """
        <div class="me-2"><svg class="flex-shrink-0 svg-white" xmlns="http://www.w3.org/2000/svg" height="1.5rem" viewBox="0 0 24 24" width="1.5rem"><path d="M0 0h24v24H0V0z" fill="none"></path>
            <path d="M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z"></path></svg></div>
        """;

    /// <summary>
    /// Defines a global hideToast function that strips the show class from every element with the
    /// toast class.
    /// </summary>
    private const string HideToastScript = """
        <script>
            function hideToast() {
                var toasts = document.querySelectorAll('.toast');
                toasts.forEach(function (toast) {
                    toast.classList.remove('show');
                });
            }
        </script>
        """;

    [Inject]
    private IJSRuntime JsRuntime { get; set; }
    [Inject]
    private ToastService ToastService { get; set; }
    /// <summary>
    /// Unmatched values fall back to the top-right corner classes in GetToastPlacementClass.
    /// </summary>
    [Parameter]
    public ToastPlacement Placement { get; set; }
    [Parameter]
    public bool AutoHide { get; set; } = true;
    /// <summary>
    /// Caps how many toasts render at once, taken from the start of the service list. With the
    /// default 3 and five queued toasts only the first three show, and the rest appear as earlier
    /// ones are removed and the view re-renders.
    /// </summary>
    [Parameter]
    public int StackLength { get; set; } = 3;
    /// <summary>
    /// Not a parameter and written into the container's inline style. It is set to 1000000 while
    /// any toast is visible and back to 10 when none is.
    /// </summary>
    public int ZIndex { get; set; } = 10;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, ToastStyles);
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "toasts-container position-fixed p-5 " + GetToastPlacementClass(Placement));
        builder.AddAttribute(3, "style", "z-index: " + ZIndex);

        foreach (var toast in ToastService.GetToasts().Take(StackLength))
        {
            builder.OpenElement(4, "div");
            // A toast marked hidden stays in the markup without the show class until the service
            // list drops it.
            builder.AddAttribute(5, "class", "card border-0 toast " + GetToastVisibilityClass(toast.IsVisible));
            builder.AddAttribute(6, "style", "min-width: 350px;");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "alert " + GetToastHeaderClass(toast.Type) + " border mb-0 p-2");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex align-items-start");
            builder.AddMarkupContent(11, ToastIcon);

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "text-fixed-white w-100");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "fw-semibold d-flex justify-content-between");
            builder.AddContent(16, GetToastTypeLabel(toast.Type));

            builder.OpenElement(17, "button");
            builder.AddAttribute(18, "type", "button");
            builder.AddAttribute(19, "class", "btn-close p-0");
            builder.AddAttribute(20, "data-bs-dismiss", "alert");
            builder.AddAttribute(21, "aria-label", "Close");
            // Each loop pass captures its own toast variable, so every button closes the toast it
            // was rendered with.
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CloseToast(toast)));
            builder.AddMarkupContent(23, "<i class=\"bi bi-x\"></i>");
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "fs-12 op-8 mb-1");
            builder.AddContent(26, toast.Message);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.AddMarkupContent(27, HideToastScript);
    }

    private void CloseToast(Toast toast)
    {
        // Disposing the timer stops it, so its Elapsed handler does not later act on a toast
        // already closed by hand.
        toast.Timer?.Dispose();
        toast.IsVisible = false;
        // Removing from the service list takes effect on the next render, because the render loop
        // reads that list.
        ToastService.RemoveToast(toast);

        // Drops the z-index to 10 once nothing visible remains. UpdateZIndex never raises it; that
        // happens only in OnToastsUpdated.
        UpdateZIndex();
        StateHasChanged();
    }

    private void UpdateZIndex()
    {
        if (!ToastService.GetToasts().Any(t => t.IsVisible))
        {
            ZIndex = 10;
        }
    }

    private void OnToastsUpdated()
    {
        if (ToastService.GetToasts().Any(t => t.IsVisible))
        {
            ZIndex = 1000000; // Show zIndex for first toast
        }
        else
        {
            ZIndex = 10;      // Default zIndex when no toasts are visible
        }
        StateHasChanged();
    }

    /// <summary>
    /// Runs for each visible toast with a timer on every OnChange, attaching an Elapsed handler and
    /// starting the timer. When the timer elapses, the toast is hidden, removed from the service
    /// and the view refreshed.
    /// </summary>
    private void HandleToastTimer(Toast toast)
    {
        if (toast.Timer != null)
        {
            toast.Timer.Elapsed += (sender, e) =>
            {
                // The timer callback is routed through InvokeAsync so the state change and
                // StateHasChanged run on the component's dispatcher.
                InvokeAsync(() =>
                {
                    toast.IsVisible = false;
                    ToastService.RemoveToast(toast);

                    UpdateZIndex();
                    StateHasChanged();
                });
            };
            toast.Timer.Start();
        }
    }

    /// <summary>
    /// Pairs with the unsubscription in Dispose, so the service stops calling back into a component
    /// that has been removed.
    /// </summary>
    protected override void OnInitialized()
    {
        ToastService.OnChange += OnServiceChange;
    }

    private void OnServiceChange()
    {
        foreach (var toast in ToastService.GetToasts())
        {
            if (toast.Timer != null && toast.IsVisible)
            {
                HandleToastTimer(toast);
            }
        }
        OnToastsUpdated();
    }

    public void Dispose()
    {
        ToastService.OnChange -= OnServiceChange;
    }
    private string GetToastVisibilityClass(bool isVisible)
    {
        return isVisible ? "show" : "";
    }

    /// <summary>
    /// Success, Info, Dark and any other value share the primary style; only Secondary, Error and
    /// Warning get their own.
    /// </summary>
    private string GetToastHeaderClass(ToastType type)
    {
        return type switch
        {
            ToastType.Primary => "alert-solid-primary",
            ToastType.Secondary => "alert-solid-secondary",
            ToastType.Success => "alert-solid-primary",
            ToastType.Error => "alert-solid-danger",
            ToastType.Warning => "alert-solid-warning",
            ToastType.Info => "alert-solid-primary",
            ToastType.Dark => "alert-solid-primary",
            _ => "alert-solid-primary",
        };
    }

    /// <summary>
    /// Unrecognised types are labelled Info.
    /// </summary>
    private string GetToastTypeLabel(ToastType type)
    {
        return type switch
        {
            ToastType.Primary => "Primary",
            ToastType.Secondary => "Secondary",
            ToastType.Success => "Success",
            ToastType.Error => "Error",
            ToastType.Warning => "Warning",
            ToastType.Info => "Info",
            ToastType.Dark => "Dark",
            _ => "Info",
        };
    }


    private string GetToastPlacementClass(ToastPlacement placement)
    {
        return placement switch
        {
            ToastPlacement.TopLeft => "top-0 start-0",
            ToastPlacement.TopRight => "top-0 end-0",
            ToastPlacement.BottomLeft => "bottom-0 start-0",
            ToastPlacement.BottomRight => "bottom-0 end-0",
            _ => "top-0 end-0",
        };
    }
}
