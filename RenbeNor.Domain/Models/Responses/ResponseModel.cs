namespace RenbeNor.Domain.Models.Responses
{
    /// <summary>
    /// The envelope every backend call answers with: its messages and its model.
    /// </summary>
    public class ResponseModel<T> : ResponseModel1<T> { }
}
