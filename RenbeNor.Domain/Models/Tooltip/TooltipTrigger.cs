/*
 * Ways a tooltip can be set to show: click, hover, focus, manual.
 */
namespace RenbeNor.Domain.Models.Tooltip
{
    public enum TooltipTrigger
    {
    Click,
    Hover,
    Focus,
    Manual
}
}
