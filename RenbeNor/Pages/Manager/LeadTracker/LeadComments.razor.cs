/*
 * Drives the page that shows one lead's comment thread and lets the user add, edit, delete and
 * sort comments with @-mentions, and edit the lead's description. The route's LeadId arrives
 * encoded and is decoded once in OnInitializedAsync. The decoded value is then used by every
 * service call, which fill the shared leadVM with mention candidates, status lists, basic details
 * and comments. Typing in the new-comment box filters mention candidates into suggestedUsers.
 * Typing in an edit box fills Users instead. Chosen names collect in MentionCommentUserID until
 * SaveComment sends them. Every successful add, update or delete, each discard, and each sort
 * change reloads the whole comment list through GetAllCommentsByLeadId using the current
 * sortOrder.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Text.RegularExpressions;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.ILead;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Country;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Domain.Models.Project;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Lead;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Manager.LeadTracker
{
    [Layout(typeof(Layout.Manager._managerLayout))]
    [Route("/LeadsTracker/LeadComments/{LeadId}/{LeadTitle}")]
    [Authorize(Policy = "IsAdminBDMTLHODPM")]
    public partial class LeadComments : ComponentBase
    {
        #region Parameters
        /// <summary>
        /// Used only once, after the first render, to build jsInterop; the keyboard handler below
        /// calls scripts through the separately injected JSRuntime.
        /// </summary>
        [Inject] protected IJSRuntime jSRuntime { get; set; } = default!;
        /// <summary>
        /// Arrives as Base64 text and is overwritten with the decoded id during initialization, so
        /// every later service call and the Convert.ToInt32 in SaveComment see the decoded value.
        /// </summary>
        [Parameter] public string LeadId { get; set; } = default!;
        [Parameter] public string LeadTitle { get; set; } = default!;
        #endregion

        #region Private Properties
        [Inject] private ToastService ToastService { get; set; } = default!;
        [Inject] private ILeadService leadService { get; set; } = default!;
        [Inject] private IProjectService projectService { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; } = default!;
        private bool IsLoading { get; set; } = false;
        /// <summary>
        /// Switches the lead description between display and edit mode; EditLeadBasicDetails flips
        /// it and a successful UpdateLeadBasicDetails resets it.
        /// </summary>
        private bool IsEditEnable { get; set; }
        private bool isExpanded = false;
        /// <summary>
        /// Stays empty until SortComments sets it, and is passed on every comment reload so add,
        /// edit and delete keep the chosen order.
        /// </summary>
        private string sortOrder = string.Empty;
        /// <summary>
        /// Shared holder for everything the page loads: mention candidates, hiring and lead status
        /// lists, sales persons, basic details and comments.
        /// </summary>
        private LeadVM leadVM { get; set; } = new();
        /// <summary>
        /// Draft of the new comment; replaced by a fresh instance only after a successful save, so
        /// a failed save keeps the typed text.
        /// </summary>
        LeadCommmentModel leadCommmentModel = new LeadCommmentModel();
        private string userInput = string.Empty;
        /// <summary>
        /// Mention candidates for the new-comment box; the edit boxes use the separate Users list
        /// so the two dropdowns don't interfere.
        /// </summary>
        private List<SuggestedUserForLeadComment> suggestedUsers = new List<SuggestedUserForLeadComment>();
        private List<SuggestedUserForLeadComment> Users = new List<SuggestedUserForLeadComment>();
        private JSInterop jsInterop { get; set; } = default!;
        /// <summary>
        /// Despite its name, this holds the display names passed to AddUserToComment, not ids; its
        /// contents are copied into the save request and cleared after each save attempt that
        /// returns.
        /// </summary>
        List<string> MentionCommentUserID { get; set; } = new List<string>();
        #endregion

        #region Oninitialized
        protected override async Task OnInitializedAsync()
        {
            try
            {


                // The route text must be the Base64 of the id's UTF-32 bytes, four bytes per
                // character, so a two-digit id arrives as the Base64 of eight bytes; malformed
                // Base64 throws and lands in the catch below before anything loads.
                string decodedLeadId = Encoding.UTF32.GetString(Convert.FromBase64String(LeadId.ToString())); // decode  
                LeadId = decodedLeadId;

                //Set Loader
                IsLoading = true;
                // Each loader catches its own exceptions and shows a toast, so one failing load
                // does not stop the later ones.
                await GetSuggestedNamesForComments();
                await GetStatusData();
                await GetLeadBasicDetails();
                await GetAllCommentsByLeadId();

                //Hide Loader
                IsLoading = false;
            }
            catch (Exception ex)
            {
                // Since the loaders handle their own errors, this mainly handles a failed decode,
                // and it still clears the loader so the page doesn't stay in the loading state.
                IsLoading = false;
                ToastService.ShowToast(ex.Message);
            }
        }
        #endregion


        #region Show more less feature

        private void ToggleReadMore()
        {
            isExpanded = !isExpanded;
        }
        #endregion

        #region On Click Edit button
        private async void OnClickEditButton(LeadCommments leadCommments)
        {
            // The wanted state is read before the loop because the loop may reset this same
            // comment; the result is that at most one comment is in edit mode, and clicking the
            // open one closes it.
            bool leadEdit = !leadCommments.IsEditEnabled;
            foreach (var leadComment in leadVM.LeadCommentsList.Where(x => x.IsEditEnabled == true))
            {
                leadComment.IsEditEnabled = false;
            }
            leadCommments.IsEditEnabled = leadEdit;
            StateHasChanged();


        }

        #endregion

        #region On Click Discart button
        private async void DiscardComment(LeadCommments leadCommments)
        {
            // After the flag is set, the reload replaces leadVM.LeadCommentsList with the
            // service's copies whenever the service returns a list, so text typed into the edited
            // comment is dropped.
            bool leadEdit = !leadCommments.IsEditEnabled;
            foreach (var leadComment in leadVM.LeadCommentsList.Where(x => x.IsEditEnabled == true))
            {
                leadCommments.IsEditEnabled = false;
            }
            leadCommments.IsEditEnabled = leadEdit;
            await GetAllCommentsByLeadId();
            StateHasChanged();
        }

        #endregion

        #region Delete Comment
        private async Task DeleteComment(LeadCommments leadCommments)
        {
            try
            {
                // On success, which is a true Model, the list is reloaded before the toast; on
                // failure the list is left untouched and only the service message is shown.
                ResponseModel<bool> response = await leadService.DeleteCommentAsync(leadCommments.Id.ToString());
                if (response.Model)
                {
                    await GetAllCommentsByLeadId();
                    ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Success);
                }
                else
                {
                    ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
            }
        }
        #endregion

        #region Update Lead Comment

        private async Task UpdateComment(LeadCommments leadCommments)
        {
            try
            {
                LeadCommmentUpdateModel leadCommmentUpdateModel = new LeadCommmentUpdateModel()
                {

                    CommentId = leadCommments.Id,
                    NewComment = leadCommments.Comments

                };
                ResponseModel<LeadCommments> response = await leadService.UpdateLeadCommentbyIdAsync(leadCommmentUpdateModel);
                // The editor is closed before the result is checked. On failure the edited text
                // stays in the local object until the next reload.
                leadCommments.IsEditEnabled = false;
                if (response.Model is not null)
                {
                    await GetAllCommentsByLeadId();
                    ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Success);
                }
                else
                {
                    ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
            }
        }



        #endregion

        #region Show more 500 charactor in lead desc

        private string GetTruncatedDescription(string description)
        {
            // Null, blank or short text is returned unchanged; a 620-character description becomes
            // its first 500 characters plus "...", 503 in all.
            if (string.IsNullOrWhiteSpace(description) || description.Length <= 500)
                return description;

            return description.Substring(0, 500) + "...";
        }
        #endregion

        #region OnAfterRendered
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Built once on the first render, when the page is interactive and JavaScript
                // calls can run.
                jsInterop = new JSInterop(jSRuntime);
            }
        }
        #endregion

        #region On Comment input for users with @

        // Handle the input event to capture text and update the new comment
        private void OnCommentInput(ChangeEventArgs e)
        {
            // A null event value becomes an empty string, so the Contains and Split calls below
            // never see null.
            leadCommmentModel.Comment = e.Value?.ToString() ?? string.Empty;

            if (leadCommmentModel.Comment.Contains('@'))
            {
                // Takes the text after the last '@': "hi @jo" gives "jo", matching any name
                // containing "jo" regardless of case; a bare trailing "@" gives "", which every
                // name contains, so all candidates show.
                var inputAfterAt = leadCommmentModel.Comment.Split('@').Last();
                suggestedUsers = leadVM.SuggestedUserCommentsList
                        .Where(user => user.Name.Contains(inputAfterAt, StringComparison.OrdinalIgnoreCase))
                        .ToList();
            }

            else
                suggestedUsers.Clear();
            // Drops a stored mention when its "@Name" no longer appears in the text; only names in
            // the current suggestion list are checked.
            foreach (var item in suggestedUsers)
            {
                bool check = leadCommmentModel.Comment.Contains("@" + item.Name);
                if (check == false)
                {
                    MentionCommentUserID.Remove(item.Name);

                }
            }

        }

        #endregion


        #region On Comment editinput for users with @

        // Handle the input event to capture text and update the edited comment
        private void OnCommentEditInput(ChangeEventArgs e, LeadCommments leadComments)
        {
            leadComments.Comments = e.Value?.ToString() ?? string.Empty;

            // Same filtering as for new comments, but into Users and without touching
            // MentionCommentUserID.
            if (leadComments.Comments.Contains('@'))
            {
                var inputAfterAt = leadComments.Comments.Split('@').Last(); // Get text after '@'
                Users = leadVM.SuggestedUserCommentsList
                        .Where(user => user.Name.Contains(inputAfterAt, StringComparison.OrdinalIgnoreCase))
                        .ToList();
            }

            else
                Users.Clear();      // Clear results if '@' is not present
        }
        #endregion


        #region Clean mention in comment


        private string CleanMentionFromComment(string input)
        {
            var pattern = @"@\S+(\s\S+)?";
            return Regex.Replace(input, pattern, "").Trim();
        }
        #endregion

        #region Add User to Comment
        private void AddUserToComment(string user, string id)
        {
            // Ensure the list is initialized
            if (MentionCommentUserID == null)
                MentionCommentUserID = new List<string>();

            // Avoid adding duplicates or null/empty values
            if (!string.IsNullOrEmpty(id) && !MentionCommentUserID.Contains(user))
                MentionCommentUserID.Add(user);

            // Append the user name to the comment
            leadCommmentModel.Comment = leadCommmentModel.Comment.Substring(0, leadCommmentModel.Comment.LastIndexOf('@') + 1) + user + " ";
            // Emptying the suggestions closes the dropdown, and the keyboard handler ignores keys
            // until typing refills it.
            suggestedUsers.Clear();
        }

        #endregion

        #region Extract Mention users

        public static List<string> ExtractUsernames(string comment)
        {
            Regex regex = new Regex(@"@([A-Za-z0-9_]+)", RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(comment);

            List<string> usernames = new List<string>();
            foreach (Match match in matches)
            {
                usernames.Add(match.Groups[1].Value); // Add the name associated with @
            }

            return usernames;
        }

        private void EditUserToComment(string user, LeadCommments leadCommments)
        {
            // Same tail replacement as AddUserToComment, applied to the comment being edited; no
            // mention is recorded.
            leadCommments.Comments = leadCommments.Comments.Substring(0, leadCommments.Comments.LastIndexOf('@') + 1) + user + " ";
            Users.Clear();
        }
        #endregion

        #region Get Suggested user names for comments
        private async Task GetSuggestedNamesForComments()
        {
            try
            {
                ResponseModel<List<SuggestedUserForLeadComment>>? suggestedNames = await leadService.GetSuggestedUserForLeadCommentByLeadIdAsync(LeadId);
                // A null Model leaves the existing candidate list as it was.
                if (suggestedNames.Model is not null)
                {
                    leadVM.SuggestedUserCommentsList = suggestedNames.Model;

                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message);
            }
        }
        #endregion

        private async Task SortComments(ChangeEventArgs args)
        {
            // The selected option's value becomes the sort key sent to the service, and the list
            // is fetched again in that order.
            sortOrder = args.Value.ToString();
            await GetAllCommentsByLeadId();
        }

        #region Get All Comments By Lead Id
        private async Task GetAllCommentsByLeadId()
        {
            try
            {
                // Replaces the whole list on each call; a null Model keeps the previous list on
                // screen.
                ResponseModel<List<LeadCommments>>? leadDetails = await leadService.GetAllLeadCommentsByIdAsync(LeadId, sortOrder);
                if (leadDetails.Model is not null)
                {
                    leadVM.LeadCommentsList = leadDetails.Model;
                }
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message);
            }
        }
        #endregion
        #region Get Lead Details
        private async Task GetLeadBasicDetails()
        {
            try
            {
                ResponseModel<LeadBasicDetails>? leadDetails = await leadService.GetLeadBasicDetails(LeadId);

                if (leadDetails.Model is not null)
                {
                    leadVM.leadBasicDetails = leadDetails.Model;
                }
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message);
            }
        }
        #endregion

        #region Get Hiring status data
        private async Task GetStatusData()
        {
            try
            {
                #region Lead Platform
                // The department and user id come from the signed-in user's authentication state
                // and scope the sales-person list fetched below.
                var depId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                var userId = await Helper.GetUserIdAsync(authenticationStateProvider);

                ResponseModel<List<ListItemModel>>? response = await projectService.GetHiringStatus();
                if (response.Model is not null)
                {
                    leadVM.HiringStatusList = response.Model;
                }
                var responseSalesPersonList = await leadService.GetLeadSalePersonAsync(userId, depId);
                leadVM.LeadSalesPersonList = responseSalesPersonList.Model;
                var responseLeadStatusList = await leadService.GetLeadStatusListAsync();
                // Falls back to an empty list, so GetLeadStatus finds no match and returns "N/A".
                leadVM.LeadStatusList = responseLeadStatusList.Model != null ? responseLeadStatusList.Model : new();

                #endregion

            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message);
            }
        }
        #endregion

        #region Get lead platform name from id
        private string GetleadPlatform(object leadPlatform)
        {
            try
            {
                if (leadPlatform is null)
                    return string.Empty;

                string leadPlatformstr = leadPlatform.ToString();

                // Matches on the string form, so a value of 3 looks for an item whose Value is
                // "3". No match gives "N/A", and any exception gives an empty string.
                var response = leadVM.HiringStatusList.FirstOrDefault(x => x.Value == leadPlatformstr);

                return response?.Text ?? "N/A";
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }
        #endregion

        #region Get Lead Status from id

        private string GetLeadStatus(object leadStatus)
        {
            try
            {
                // A null argument throws here, and the catch turns it into an empty string, unlike
                // GetleadPlatform, which checks for null first.
                string leadStatusStr = leadStatus.ToString();
                var response = leadVM.LeadStatusList.FirstOrDefault(x => x.Value == leadStatusStr);
                return response?.Text ?? "N/A";
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #endregion

        #region Edit Lead Basic Details

        private async void EditLeadBasicDetails()
        {
            // Details are reloaded before toggling, so entering or leaving edit mode throws away
            // unsaved description changes.
            await GetLeadBasicDetails();
            IsEditEnable = !IsEditEnable;
            StateHasChanged();

        }

        #endregion

        #region Save Lead Detaisl

        private async void UpdateLeadBasicDetails()
        {
            try
            {
            // Only the id and the description are sent; the other basic details are not part of
            // the update.
            LeadUpdateBasicDetails leadUpdateBasicDetails = new LeadUpdateBasicDetails()
            {
                Id = leadVM.leadBasicDetails.Id,
                Description = leadVM.leadBasicDetails.Description
            };
            ResponseModel<LeadUpdateBasicDetails?> response = await leadService.UpdateLeadBasicDetails(leadUpdateBasicDetails);
            if (response.Model is not null)
            {
                // Edit mode ends only on success; on failure the editor stays open with the typed
                // text so the user can retry.
                IsEditEnable = false;
                ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Success);
                StateHasChanged();

            }
            else
            {
                ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
            }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
            }
        }
        #endregion



        #region Save Comment

        /// <summary>
        /// -1 means no suggestion is highlighted, so Enter does nothing until an arrow key is
        /// pressed.
        /// </summary>
        private int highlightedIndex = -1;
        [Inject] public IJSRuntime JSRuntime { get; set; } = default!;
        private async Task HandleKeyUpOnShowDropDown(KeyboardEventArgs e)
        {
            if (suggestedUsers == null || !suggestedUsers.Any()) return;

            if (e.Key == "ArrowDown")
            {
                // Wraps around: with three suggestions, ArrowDown from -1 gives 0, and from 2
                // gives 0.
                highlightedIndex = (highlightedIndex + 1) % suggestedUsers.Count;  // Loop through the list
            }
            else if (e.Key == "ArrowUp")
            {
                // Adding Count keeps the operand non-negative: with three suggestions, ArrowUp
                // from 0 gives 2, and from -1 gives 1.
                highlightedIndex = (highlightedIndex - 1 + suggestedUsers.Count) % suggestedUsers.Count;  // Loop back
            }
            else if (e.Key == "Enter" && highlightedIndex >= 0)
            {
                var selectedUser = suggestedUsers.ElementAt(highlightedIndex);
                AddUserToComment(selectedUser.Name, selectedUser.UserId);
            }
            // Runs after any key that gets past the empty-list check, including after Enter has
            // cleared the list, passing the current index to the page's scroll script.
            await JSRuntime.InvokeVoidAsync("scrollToHighlightedItem", highlightedIndex);
        }
        private async void SaveComment()
        {
            try
            {

                userInput = string.Empty;
                string userId = await Helper.GetUserIdAsync(authenticationStateProvider);
                // The decoded id must be numeric text, or Convert.ToInt32 throws and the catch
                // shows the error.
                leadCommmentModel.LeadId = Convert.ToInt32(LeadId);
                leadCommmentModel.ApplicationUserId = userId;
                // ToList copies the names, so the Clear below does not empty the list held by the
                // request model.
                leadCommmentModel.mentionedUsers = MentionCommentUserID.ToList();
                ResponseModel<LeadCommments> response = await leadService.AddLeadCommentByIdAsync(leadCommmentModel);
                if (response.Model is not null)
                {
                    await GetAllCommentsByLeadId();
                    leadCommmentModel = new LeadCommmentModel();
                    ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Success);
                    StateHasChanged();
                }
                else
                {
                    ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
                }
                // Mentions are cleared after either outcome; after a failed save the draft text
                // remains but its recorded mentions are gone.
                MentionCommentUserID.Clear();


            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);


            }

        }

        /// <summary>
        /// One piece of a displayed comment: either plain text, or a mention with its leading '@'
        /// removed.
        /// </summary>
        private class CommentPart
        {
            public bool IsMention { get; set; }
            public string Text { get; set; } = default!;
        }

        // Parses the comment text, breaking it into mention parts and regular text
        private IEnumerable<CommentPart> ParseCommentText(string text)
        {
            // Matches '@' plus one word and, greedily, one more word after a single space: "Hi
            // @Ann Lee, ok" yields "Hi ", the mention "Ann Lee", then ", ok", while "@Ann thanks"
            // yields the mention "Ann thanks".
            var matches = Regex.Matches(text, @"(@\w+(?:\s\w+)?)");
            var list = new List<CommentPart>();
            int lastIndex = 0;

            foreach (Match match in matches)
            {
                // Text between the previous match's end and this match becomes a plain part;
                // lastIndex always points just past the last match.
                if (match.Index > lastIndex)
                {
                    list.Add(new CommentPart { IsMention = false, Text = text.Substring(lastIndex, match.Index - lastIndex) });
                }
                list.Add(new CommentPart { IsMention = true, Text = match.Value.TrimStart('@') });
                lastIndex = match.Index + match.Length;
            }

            // Adds any text after the last mention; an empty input produces an empty list.
            if (lastIndex < text.Length)
            {
                list.Add(new CommentPart { IsMention = false, Text = text.Substring(lastIndex) });
            }

            return list;
        }
        #endregion
    }
}
