using System.ComponentModel;

namespace RenbeNor.Domain.Enums
{
    /// <summary>
    /// The payment states of a project module; the description is the text the module forms show
    /// and store.
    /// </summary>
    public enum ProjectPaymentStatus
    {
        Pending,
        [Description("Partially Paid")]
        PartiallyPaid,
        Paid,
    }
}
