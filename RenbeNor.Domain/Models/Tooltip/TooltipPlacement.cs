/*
 * Sides a tooltip can appear on, plus an Auto choice.
 */
namespace RenbeNor.Domain.Models.Tooltip
{
    public enum TooltipPlacement
    {
        Top,
        Right,
        Bottom,
        Left,
        Auto
    }
}
