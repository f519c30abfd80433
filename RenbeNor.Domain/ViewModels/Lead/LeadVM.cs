/*
 * Bundles what a lead page binds to into one object: the lead being added or edited, count and
 * breakdown summaries, dropdown sources, people lists and comments. The constructor gives every
 * property a fresh empty object or list, so markup can read or enumerate them before any data
 * loads. Code that later assigns a loaded result, or null, replaces that starting instance.
 */
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.UpworkProfile;

namespace RenbeNor.Domain.ViewModels.Lead
{
    public class LeadVM
    {
        public LeadVM()
        {
            LeadModel = new LeadModel();
            // A separate instance from LeadModel, so changes made through the edit form do not
            // show up in the add form's object, and the reverse.
            UpdateLeadModel = new LeadModel();
            LeadDataGetCount = new LeadDataGetCount();
            LeadByPlatform = new LeadByPlatform();
            LeadByStatus = new LeadByStatus();
            LeadBySalesPersons = new List<LeadBySalesPerson>();
            LeadDataGet = new LeadDataGet();
            TotalLeadCount = new TotalLeadCount();
            // The stage and status lists start empty. LeadStatusListForAddLead and
            // LeadStatusFilterList are distinct lists from LeadStatusList, so each can hold its
            // own set of options.
            LeadStageList = new List<ListItemModel>();
            LeadStatusList = new List<ListItemModel>();
            LeadStatusListForAddLead = new List<ListItemModel>();
            LeadStatusFilterList = new List<ListItemModel>();
            LeadSalesPersonList = new List<LeadSalesPerson>();
            OfferPeriodTags = new List<OfferPeriod>();
            SalesPersonsReponses = new List<SalesPersonsReponse>();
            DepartmentsList = new List<DepartmentModel>();
            HiringStatusList = new List<ListItemModel>();
            ProfileList = new List<UpWorkProfile>();
            TeamLeadersLists = new List<ListItemModel>();
            TeamLeadersByDepId = new List<ListItemModel>();
            BusinessAnalystesLists = new List<ListItemModel>();
            ManagerList = new List<ListItemModel>();
            // The people lists, from TeamLeadersLists through assignedEmployeeLists, start empty
            // rather than null, so enumerating one before it is filled yields nothing.
            allDepartmentAssignedPersons = new List<AllDepartmentAssignedPersons>();
            assignedEmployeeLists = new List<MembersInProject>();
            employeeCollection = new TeamLeadBAAndBD();
            DomainType = new List<ProjectApplicationDomain>();
            LeadCommentsList = new List<LeadCommments>();
            // Comments and suggested users start as empty lists, so a lead with no comments shows
            // an empty list without a null check.
            leadBasicDetails = new LeadBasicDetails();
            SuggestedUserCommentsList = new List<SuggestedUserForLeadComment>();
        }

        public LeadModel LeadModel { get; set; }
        public LeadModel UpdateLeadModel { get; set; }
        public LeadDataGetCount LeadDataGetCount { get; set; }
        public LeadByPlatform LeadByPlatform { get; set; }
        public LeadByStatus LeadByStatus { get; set; }
        public List<LeadBySalesPerson> LeadBySalesPersons { get; set; }
        public LeadDataGet LeadDataGet { get; set; }
        public TotalLeadCount TotalLeadCount { get; set; }
        public List<ListItemModel> LeadStageList { get; set; }

        public List<ListItemModel> LeadStatusList { get; set; }
        public List<ListItemModel> LeadStatusFilterList { get; set; }

        public List<LeadSalesPerson> LeadSalesPersonList { get; set; }
        public List<ListItemModel> LeadStatusListForAddLead { get; set; }
        public List<ListItemModel> HiringStatusList { get; set; }
        public List<UpWorkProfile> ProfileList { get; set; }
        public List<OfferPeriod> OfferPeriodTags { get; set; }
        public List<SalesPersonsReponse> SalesPersonsReponses { get; set; }
        /// <summary>
        /// Marked nullable, so the compiler allows null here even though the constructor starts it
        /// as an empty list; check for null after a load assigns it.
        /// </summary>
        public List<DepartmentModel>? DepartmentsList { get; set; }
        public List<ListItemModel> TeamLeadersLists { get; set; }
        public List<ListItemModel> TeamLeadersByDepId { get; set; }
        public List<ListItemModel> BusinessAnalystesLists { get; set; }
        public List<ListItemModel> ManagerList { get; set; }
        public List<AllDepartmentAssignedPersons> allDepartmentAssignedPersons { get; set; }
        public List<MembersInProject> assignedEmployeeLists { get; set; }

        public TeamLeadBAAndBD employeeCollection { get; set; }
        public List<ProjectApplicationDomain> DomainType { get; set; }
        public List<LeadCommments> LeadCommentsList { get; set; }
        public List<SuggestedUserForLeadComment> SuggestedUserCommentsList { get; set; }
        public LeadBasicDetails leadBasicDetails { get; set; }
     
    }
}
