// Types that pages import with `using static` and use nothing of.
namespace RenbeNor.IRepositories
{
    public interface IAccountManageRepository { }
    public interface ICRUDGeneric { }
}

namespace RenbeNor.Infrastructure.Repositories
{
    public class CRUDGeneric { }
}
