/*
 * Lists project names for display: names supplied by the parent are kept, and after the first
 * render the names of the projects returned by the user profile service are appended before the
 * component re-renders.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using RenbeNor.Application.Interfaces.IServices;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Domain.Models.UserProfile;

namespace RenbeNor.Pages.Common.Project
{
    public partial class MyShowCaseProject : ComponentBase
    {
        [Parameter] public List<string> projectsList { get; set; }
        [Inject] private IUserProfileService userProfileService { get; set; }

        protected override Task OnInitializedAsync()
        {
            // A null parameter becomes an empty list so that the Add calls after the first render
            // have a list to add to.
            projectsList = projectsList?? new List<string>();

            return base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

#pragma warning disable CS8602 // Dereference of a possibly null reference.
                var projects = await userProfileService.GetProjects();
#pragma warning restore CS8602 // Dereference of a possibly null reference.

                if (projects.Model != null) {
                    projects.Model.ForEach(s => {
                        projectsList.Add(s.ProjectName);
                    });
                }

                // Work done in OnAfterRenderAsync does not trigger a render by itself. This call
                // runs even when no projects came back.
                StateHasChanged();
            }
        }

    }

   
}
