// Namespaces that this project's files import and that hold no type.
namespace RenbeNor.Application.Helpers.Global { }
namespace RenbeNor.Helpers.Global { }
namespace RenbeNor.Domain.AddComponent { }
namespace RenbeNor.Domain.ToDoList { }
namespace RenbeNor.Domain.Models.Comments { }
namespace RenbeNor.Application.Interfaces.IServices.Employee { }
namespace RenbeNor.Application.Interfaces.IServices.Common { }
namespace RenbeNor.Domain.Models.WorkLog { }
namespace RenbeNor.Domain.ViewModels.Employee { }
