/*
 * Registers the AutoMapper maps that let pages convert form and profile models into the shapes the
 * backend takes.
 */
using AutoMapper;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.ViewModels.Account;

namespace RenbeNor.Application.Mapper
{
    /// <summary>
    /// The object maps the pages ask IMapper for.
    /// </summary>
    public class RegisterMappingProfile : Profile
    {
        public RegisterMappingProfile()
        {
            CreateMap<RegisterModel, RegisterVM>();
            CreateMap<UpdateProjectVM, ProjectViewModel>();
            CreateMap<ModuleDetails, ModuleDetails>();
            // AutoMapper pairs properties by name, so profile-only members are not copied.
            CreateMap<EmployeeProfileDto, UpdateEmployeeByManager>();
        }
    }
}
