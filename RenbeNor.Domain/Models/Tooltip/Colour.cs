/*
 * Static hex colour strings for tooltip states. They are get-only, so they cannot be reassigned.
 */
namespace RenbeNor.Domain.Models.Tooltip

{
    public class Colour

    {

        public static string Default { get; } = "#ffffff";

        public static string Success { get; } = "#28a745";

        public static string Danger { get; } = "#dc3545";

        public static string Info { get; } = "#17a2b8";

    }

}
