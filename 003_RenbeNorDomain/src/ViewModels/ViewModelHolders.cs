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

    public class ReportsPaginationModel : PaginationModel
    {
        public string ClientId { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }

    public class ReportsManagerPaginationModel : PaginationModel
    {
        public DateTime? HoursFrom { get; set; }
        public DateTime? HoursTo { get; set; }
        public string BilingType { get; set; }
    }

    public class HrReportsPaginationModel : PaginationModel { }
}
