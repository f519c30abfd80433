// Namespaces that this project's files import and that hold no type.
namespace RenbeNor.Infrastructure.Common { }
namespace RenbeNor.Application.Common { }
namespace RenbeNor.Domain.ViewModels.Reports.Employee { }
namespace RenbeNor.Domain.Constant { }
namespace RenbeNor.Domain.Models.Dtos.Admin { }
namespace RenbeNor.Domain.Models.Dtos.TeamLeadDashboard { }
namespace RenbeNor.Domain.Models.TimeLogger { }
namespace RenbeNor.Domain.Models.TimeLoggerVM { }
namespace RenbeNor.Domain.Models.CountByStatus { }
namespace RenbeNor.Domain.ViewModels.TeamLeaderDashBoard { }
namespace RenbeNor.Domain.Models.Status { }
