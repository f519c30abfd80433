/*
 * Numbering starts at 1, so the default value 0 matches no state.
 */
namespace RenbeNor.Domain.Enums
{
    public enum LeadStatusColor
    {
        Cold = 1,
        Hot = 2,
        Won = 3,
        Warm = 4
    }
}
