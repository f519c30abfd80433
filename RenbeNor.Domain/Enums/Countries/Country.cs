namespace RenbeNor.Domain.Enums.Countries
{
    /// <summary>
    /// The countries a lead's client can be in; the lead form offers each name and stores it as
    /// the lead's Country text.
    /// </summary>
    public enum Country
    {
        Australia,
        Canada,
        France,
        Germany,
        India,
        Ireland,
        Israel,
        Netherlands,
        NewZealand,
        Norway,
        Singapore,
        SouthAfrica,
        Sweden,
        Switzerland,
        UAE,
        UK,
        USA
    }
}
