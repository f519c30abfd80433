/*
 * Pairs a project id with a file held as a string, with an explicit empty constructor.
 */
namespace RenbeNor.Domain.Models.Projects
{
    using Microsoft.AspNetCore.Http;

    public class UploadDocument
    {
        public UploadDocument()
        {
            
        }
        public int ProjectID { get; set; }
        public string File { get; set; }
    }
    
}
