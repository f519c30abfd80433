/*
 * Invoice status codes held as numeric strings, "1" through "4", not integers.
 */
namespace RenbeNor.Domain.Models.Constant
{
    public static class InvoiceConstants
    {
        public const string InProcess = "1";
        public const string SendToClient = "2";
        public const string Paid = "3";
        public const string Hold = "4";
    }
}
