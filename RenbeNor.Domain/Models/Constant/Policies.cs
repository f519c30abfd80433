/*
 * Holds authorization policy names as string constants, plus static builders that each return a
 * new ASP.NET Core AuthorizationPolicy. Every builder first requires a signed-in user and then at
 * least one of its listed roles. Nothing in the class ties a constant to a builder, and several
 * builders produce the same role set under different names, so a role change must be made in each
 * builder that lists that role.
 */
using Microsoft.AspNetCore.Authorization;

namespace RenbeNor.Domain.Models.Constant
{
    public static class Policies
    {
        /// <summary>
        /// These are const, so their values are copied into any assembly that uses them at compile
        /// time; changing a value needs those assemblies rebuilt to take effect.
        /// </summary>
        public const string IsAll = "IsAll";
        public const string IsHOD = "IsHOD";
        public const string IsAdmin = "IsAdmin";
        public const string IsHR = "IsHR";
        public const string IsBDM = "IsBDM";
        public const string IsTeamLead = "IsTeamLead";
        public const string IsTLPM = "IsTLPM";
        public const string IsTLPMHOD = "IsTLPMHOD";
        public const string IsAdminHOD = "IsAdminHOD";
        public const string IsNavUpworkProfile = "IsNavUpworkProfile";
        public const string IsAdminPMHOD = "IsAdminPMHOD";
        public const string IsPMHOD = "IsPMHOD";
        /// <summary>
        /// Its value lacks the Is prefix that the other values carry, so the name looked up is
        /// HelpVideos.
        /// </summary>
        public const string IsHelpVideos = "HelpVideos";
        public const string IsNavAllUser = "IsNavAllUser";
        public const string IsNavInvoices = "IsNavInvoices";
        public const string IsAllIncludeHR = "IsAllIncludeHR";
        public const string IsMyStatus = "IsMyStatus";
        public const string IsEmployee = "IsEmployee";

        public const string IsEmployeeAndBDM = "IsEmployee";
        public const string IsAdminBDMPMHOD = "IsAdminBDMPMHOD";
        public const string IsAdminHRPMHOD = "IsAdminHRPMHOD";
        public const string IsEmployeeBDMTL = "IsEmployeeBDMTL";
        public const string IsEmployeeBDMTLHR = "IsEmployeeBDMTLHR";
        public const string IsAdminBDMTLHODPM = "IsAdminBDMTLHODPM";
        public const string IsBDMTLHODPMHREmployee = "IsBDMTLHODPMHREmployee";
        public const string IsHRBDMPMAdminTLHOD = "IsHRBDMPMAdminTLHOD";
        public const string IsAdminPMHODTLBDM = "IsAdminPMHODTLBDM";
        public const string IsAdminPMHODTL = "IsAdminPMHODTL";

        /// <summary>
        /// Returns a new array on each call with the same two roles that IsAdminHODPolicy requires.
        /// </summary>
        public static string[] IsAdminHODPolicyRoles()
        {
            return new[] { "Admin", "HOD" };
        }


        /// <summary>
        /// Any one of six roles passes; HR is left out, which is the only difference from
        /// IsAllIncludeHRPolicy.
        /// </summary>
        public static AuthorizationPolicy IsAllPolicy()
        {
            // RequireAuthenticatedUser rejects anonymous users, and RequireRole with several names
            // is an either-or check, so a user holding only Employee passes.
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Admin", "Team Lead", "Project Manager", "HOD", "Employee", "BDM")
                                .Build();
        }

        /// <summary>
        /// Admin is not included, unlike IsAdminPMHODTLPolicy.
        /// </summary>
        public static AuthorizationPolicy IsTLPMHODPolicy()
        {
            return new AuthorizationPolicyBuilder()
                               .RequireAuthenticatedUser()
                               .RequireRole("Team Lead", "Project Manager", "HOD")
                               .Build();
        }

        public static AuthorizationPolicy IsPMHODPolicy()
        {
            return new AuthorizationPolicyBuilder()
                               .RequireAuthenticatedUser()
                               .RequireRole("Project Manager", "HOD")
                               .Build();
        }

        /// <summary>
        /// The IsAllPolicy set plus HR, seven roles in all.
        /// </summary>
        public static AuthorizationPolicy IsAllIncludeHRPolicy()
        {
            return new AuthorizationPolicyBuilder()
                               .RequireAuthenticatedUser()
                               .RequireRole("Admin", "HR", "Team Lead", "Project Manager", "HOD", "Employee", "BDM")
                               .Build();
        }

        /// <summary>
        /// Same role set as IsAdminBDMPMHODPolicy and NavInvoicesPolicy, listed in another order;
        /// order does not affect the check.
        /// </summary>
        public static AuthorizationPolicy NavUpworkProfilePolicy()
        {
            return new AuthorizationPolicyBuilder()
                               .RequireAuthenticatedUser()
                               .RequireRole("Admin", "Project Manager", "HOD", "BDM")
                               .Build();
        }

        public static AuthorizationPolicy IsAdminPMHODPolicy()
        {
            return new AuthorizationPolicyBuilder()
                               .RequireAuthenticatedUser()
                               .RequireRole("Admin", "Project Manager", "HOD")
                               .Build();
        }

        /// <summary>
        /// Same three roles as IsMyStatusPolicy and IsEmployeeBDMTLPolicy.
        /// </summary>
        public static AuthorizationPolicy HelpVideosPolicy()
        {
            return new AuthorizationPolicyBuilder()
                               .RequireAuthenticatedUser()
                               .RequireRole("BDM", "Employee", "Team Lead")
                               .Build();
        }

        public static AuthorizationPolicy IsMyStatusPolicy()
        {
            return new AuthorizationPolicyBuilder()
                               .RequireAuthenticatedUser()
                               .RequireRole("BDM", "Employee", "Team Lead")
                               .Build();
        }

        /// <summary>
        /// Includes Team Lead but not Project Manager, the reverse of NavInvoicesPolicy.
        /// </summary>
        public static AuthorizationPolicy NavAllUserPolicy()
        {
            return new AuthorizationPolicyBuilder()
                               .RequireAuthenticatedUser()
                               .RequireRole("BDM", "Team Lead", "HOD", "Admin")
                               .Build();
        }

        public static AuthorizationPolicy NavInvoicesPolicy()
        {
            return new AuthorizationPolicyBuilder()
                               .RequireAuthenticatedUser()
                               .RequireRole("BDM", "Project Manager", "Admin", "HOD")
                               .Build();
        }
        /// <summary>
        /// Single-role builders follow; a user passes only by holding that exact role name.
        /// </summary>
        public static AuthorizationPolicy IsAdminPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Admin")
                                .Build();
        }
        public static AuthorizationPolicy IsHRPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("HR")
                                .Build();
        }
        public static AuthorizationPolicy IsTeamLeadPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Team Lead")
                                .Build();
        }

        public static AuthorizationPolicy IsEmployeePolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Employee")
                                .Build();
        }
        public static AuthorizationPolicy IsBDMPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("BDM")
                                .Build();
        }
        /// <summary>
        /// Same four roles as NavInvoicesPolicy.
        /// </summary>
        public static AuthorizationPolicy IsAdminBDMPMHODPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("BDM", "Admin", "Project Manager", "HOD")
                                .Build();
        }

        /// <summary>
        /// IsAdminPMHODPolicy plus HR.
        /// </summary>
        public static AuthorizationPolicy IsAdminHRPMHODPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Admin", "HR", "HOD", "Project Manager")
                                .Build();
        }
        public static AuthorizationPolicy IsEmployeeBDMTLPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Employee", "BDM", "Team Lead")
                                .Build();
        }
        /// <summary>
        /// Same five roles as IsAdminPMHODTLBDMPolicy, in another order.
        /// </summary>
        public static AuthorizationPolicy IsAdminBDMTLHODPMPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("BDM", "Team Lead", "Admin", "HOD", "Project Manager")
                                .Build();
        }

        /// <summary>
        /// Either BDM or Employee passes.
        /// </summary>
        public static AuthorizationPolicy IsEmployeeAndBDMPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("BDM", "Employee")
                                .Build();
        }

        public static AuthorizationPolicy IsHODPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("HOD")
                                .Build();
        }
        /// <summary>
        /// Team Lead or Project Manager; HOD is not included, unlike IsTLPMHODPolicy.
        /// </summary>
        public static AuthorizationPolicy IsTLPMPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Team Lead", "Project Manager")
                                .Build();
        }

        /// <summary>
        /// IsEmployeeBDMTLPolicy plus HR.
        /// </summary>
        public static AuthorizationPolicy IsEmployeeBDMTLHRPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Employee", "BDM", "Team Lead", "HR")
                                .Build();
        }

        public static AuthorizationPolicy IsAdminHODPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Admin", "HOD")
                                .Build();
        }

        /// <summary>
        /// IsAllIncludeHRPolicy without Employee.
        /// </summary>
        public static AuthorizationPolicy IsHRBDMPMAdminTLHODPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Admin", "Team Lead", "Project Manager", "HOD", "BDM", "HR")
                                .Build();
        }

        /// <summary>
        /// IsAllPolicy without Employee.
        /// </summary>
        public static AuthorizationPolicy IsAdminPMHODTLBDMPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Admin", "Team Lead", "Project Manager", "HOD", "BDM")
                                .Build();
        }

        /// <summary>
        /// IsAllIncludeHRPolicy without Admin.
        /// </summary>
        public static AuthorizationPolicy IsBDMTLHODPMHREmployeePolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Team Lead", "Project Manager", "HOD", "BDM", "HR", "Employee")
                                .Build();
        }

        /// <summary>
        /// IsAdminPMHODTLBDMPolicy without BDM.
        /// </summary>
        public static AuthorizationPolicy IsAdminPMHODTLPolicy()
        {
            return new AuthorizationPolicyBuilder()
                                .RequireAuthenticatedUser()
                                .RequireRole("Admin", "Team Lead", "Project Manager", "HOD")
                                .Build();
        }
    }
}
