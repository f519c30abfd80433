namespace RenbeNor.Domain.Common
{
    /// <summary>
    /// The constants of the domain; ProjectDetail imports its members statically and uses none yet.
    /// </summary>
    public static class Constants
    {
    }
}
