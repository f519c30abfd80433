/*
 * Tracks the nav menu's view state: whether it is collapsed and which one dropdown key is open.
 * ToggleDropdown updates that key in C#, then calls the JavaScript function toggleDropdown with
 * the same key. The hover handlers pass events to callbacks supplied by the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace RenbeNor.Layout;

public partial class NavMenu
{
    private bool collapseNavMenu = true;
    private char? openDropdown = null;
    [Inject] private IJSRuntime JSRuntime { get; set; } = null!;
    [Parameter]
    public EventCallback OpenSideNavbaronHover { get; set; }
    [Parameter]
    public EventCallback CollapseOutSideNavbaronHover { get; set; }
    /// <summary>
    /// Returns null while expanded, so no class is added.
    /// </summary>
    private string? NavMenuCssClass => collapseNavMenu ? "collapse" : null;

    /// <summary>
    /// The same key twice closes it, setting null; another key replaces it, so 'a' then 'b' leaves
    /// only 'b' stored.
    /// </summary>
    private async Task ToggleDropdown(char dropdownType)
    {
        // Toggle the display state of the dropdown
        if (openDropdown == dropdownType)
        {
            openDropdown = null;
        }
        else
        {
            openDropdown = dropdownType;
        }
        // Call the JavaScript function to toggle dropdown
        await JSRuntime.InvokeVoidAsync("toggleDropdown", dropdownType);
    }
    private void ToggleNavMenu()
    {
        collapseNavMenu = !collapseNavMenu;
    }
    private void OpenSideNavBarOnHover()
    {
        OpenSideNavbaronHover.InvokeAsync();

    }
    private void CollapseOutSideNavbarOnHover()
    {
        CollapseOutSideNavbaronHover.InvokeAsync();
    }

    /// <summary>
    /// Pairs a flag name with a report route.
    /// </summary>
    private List<(string, string)> reportPaths = new List<(string, string)>
    {
        ("IsAdminBDMPMHOD", "admin/reports"),
        ("IsTeamLead", "Teamlead/Reports"),
        ("IsHR", "HR/reports")
    };
}
