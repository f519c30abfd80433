/*
 * Shares the current raw JWT as static, process-wide state.
 */
namespace RenbeNor.Application.States
{
    public class Constants
    {
        public static string JWTToken { get; set; }
    }
}
