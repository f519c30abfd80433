using RenbeNor.Domain.Common;

namespace RenbeNor.Domain.ViewModels
{
    // Holders of nested view models that the services and pages import with `using static`.
    public class ClientTeamMemberVM { }
    public class TeamVM { }
    public class TeamMemberVM { }
    public class ToDosVM { }

    public class ReportVM
    {
        public class ReportRequestResponses { }
    }

    public class UserProfileVM { }
}

namespace RenbeNor.Domain.ViewModels.Reports
{
    public class ReportRequestResponses { }
}

// The report requests: the pages that build them import only RenbeNor.Domain.Common.
namespace RenbeNor.Domain.Common
{
    public class ReportsPaginationModel : PaginationModel
    {
        /// <summary>0 or null: every project / client (the team lead's filters).</summary>
        public new int? ProjectId { get; set; }
        public int ClientId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class ReportsManagerPaginationModel : PaginationModel
    {
        public DateTime? HoursFrom { get; set; }
        public DateTime? HoursTo { get; set; }
        public int? BilingType { get; set; }
    }

    public class HrReportsPaginationModel : PaginationModel { }
}
