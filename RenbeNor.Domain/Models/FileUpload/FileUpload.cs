/*
 * Pairs a numeric file id with the file's name.
 */
namespace RenbeNor.Domain.Models.FileUpload
{
    public class FileUpload
    {
        public int fileId { get; set; }
        public string FileName { get; set; }
    }
}
