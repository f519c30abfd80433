// Namespaces that this project's files import and that hold no type.
namespace RenbeNor.Application.Models { }
namespace RenbeNor.Domain.Models.CustomResponse { }
namespace RenbeNor.Domain.Models.Chat { }
namespace RenbeNor.Domain.ViewModels.GetClientList { }
namespace RenbeNor.Domain.ViewModels.Holiday { }
namespace RenbeNor.Domain.Clients.Holidays { }
