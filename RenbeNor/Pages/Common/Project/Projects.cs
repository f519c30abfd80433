using AutoMapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using RenbeNor.Application.Interfaces;
using RenbeNor.Components.Modal;
using RenbeNor.Components.Notification;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Customers;
using RenbeNor.Domain.Models.Document;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.FileUpload;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Infrastructure.Services.AuthenticationService;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.JSInterop;
using RenbeNor.Components.CKEditor;
using RenbeNor.Domain.Models.Department;


namespace RenbeNor.Pages.Common.Project
{
    [Authorize]
    [Authorize(Policy = "IsAll")]
    [Layout(typeof(Layout.Manager._managerLayout))]
    [Route("/Project/Projects")]
    public partial class Project
    {
    }
}
