/*
 * Keeps an element reference handed to ProjectDetail in a field that the other parts of this
 * partial class can read.
 */
using BlazorBootstrap;
using Blazored.LocalStorage;
using RenbeNor.FluentHelper;
using RenbeNor.SessionState;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using RenbeNor.Base.Infrastructure;
using RenbeNor.Dto.ProjectCategoryMapping;
using RenbeNor.Dto.ProjectCategory;
using RenbeNor.Layout.Manager;
using Microsoft.AspNetCore.Authorization;
using RenbeNor.Dto.StaffType;
using RenbeNor.Dto.Staff;
using RenbeNor.Dto.Project;
using RenbeNor.Dto.StaffProjectMapping;
using System.Diagnostics.Tracing;
using RenbeNor.Dto.Customer;

namespace RenbeNor.Pages.Common.Project
{
    public partial class ProjectDetail
    {
        /// <summary>
        /// Takes the ElementReference from its caller and returns nothing.
        /// </summary>
        private void buc(ElementReference __value)
        {
            // Each call overwrites the previous value, so the field holds the most recently passed
            // element.
            updateProjectCanvasRef1 = __value;
        }
    }
}
