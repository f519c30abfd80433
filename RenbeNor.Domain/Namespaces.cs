// Namespaces that this project's files import and that hold no type.
namespace RenbeNor.Domain.EntityModels { }
namespace RenbeNor.Domain.Models.Project { }
