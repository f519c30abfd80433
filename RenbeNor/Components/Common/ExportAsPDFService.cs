using RenbeNor.Domain.Models.Projects;

namespace RenbeNor.Components.Common
{
    /// <summary>
    /// Hands a page's table to whatever renders it as a PDF (ProjectDetail's allocation table):
    /// raises OnExport with the document's name and rows.
    /// </summary>
    public static class ExportAsPDFService
    {
        public static event Func<string, IReadOnlyList<ProjectResourceAllocation>, Task> OnExport;

        public static Task ExportAsPDF(string documentName, List<ProjectResourceAllocation> rows) =>
            OnExport?.Invoke(documentName, rows ?? new List<ProjectResourceAllocation>()) ?? Task.CompletedTask;
    }
}
