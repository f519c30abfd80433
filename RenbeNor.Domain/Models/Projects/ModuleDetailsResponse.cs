/*
 * Pairs a total count with a list of module records.
 */
namespace RenbeNor.Domain.Models.Projects
{
    public class ModuleDetailsResponse
    {
        public int totalCount { get; set; }

        public List<ModuleDetails> results { get; set; }
    }
}
