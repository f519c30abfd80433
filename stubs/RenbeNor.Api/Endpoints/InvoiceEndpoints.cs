// The backend's stand-in for RenbeNor: the Invoice area (InvoiceService; the invoices page). Every
// route needs a signed-in Admin, BDM, Project Manager or HOD (jwt). The invoice's rows travel
// encrypted by the browser (invoiceHtml) and are kept as sent.
//
//   GET    Invoice/GetInvoicePaymentStatusFilter   -> [ { value, text } ] "0" All, then the statuses
//   GET    Invoice/GetPaymentStatuses              -> [ { value, text } ] 1 In Process, 2 Send To Client, 3 Paid, 4 Hold
//   GET    Invoice?PaymentStatus&Status&ClientId&FromDate&ToDate&DepartmentId
//          -> [GetInvoiceModel] generated between the dates, of the payment status ("0": all),
//          approval (none: all), client (0: all) and department (0: all for an Admin, the
//          caller's own for the others), newest first
//   GET    Invoice/{id}?departmentId=              -> InvoiceByIdResponseModel
//   GET    Invoice/GetInvoiceProjectsDetails?ClientId&FromDate&ToDate&DepartmentId
//          -> { invoiceIds, projectsDetails }: one row per month and module of the client's billable
//          projects with the hours billed in the period (Project area work logs), and the
//          projects' invoice ids; no billed work gives no rows
//   POST   Invoice   { month, clientId, invoiceHtml, departmentId, dueDate } -> true (In Process, unapproved)
//   PUT    Invoice   { id, month, clientId, invoiceHtml, departmentId, dueDate } -> true (unapproved only)
//   PUT    Invoice/UpdatePaymentStatusOrLockStatus { id, paymentStatus } or { id, status } -> true
//          the payment status of an unapproved invoice (a BDM: not Send To Client / Paid), or its
//          approval (lock; Admin/PM/HOD)
//   DELETE Invoice/DeleteInvoiceById?id&departmentId -> true (unapproved only)
using System.Globalization;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api
{
    /// <summary>An invoice of a client (InvoiceByIdResponseModel).</summary>
    public sealed class StoredInvoice
    {
        public int Id { get; set; }
        public string Month { get; set; }
        public DateTime GeneratedDate { get; set; }
        public int ClientId { get; set; }
        public string InvoiceHtml { get; set; }
        public int DepartmentId { get; set; }
        public string CreatedBy { get; set; }

        /// <summary>Approved (locked): no longer changed or deleted.</summary>
        public bool Status { get; set; }

        /// <summary>The Value of InvoiceLists.PaymentStatuses.</summary>
        public string PaymentStatus { get; set; } = "1";

        public DateTime DueDate { get; set; }
        public string ApprovedBy { get; set; }

        /// <summary>Seed only: generated this many days before the stand-in started (month and due date follow).</summary>
        public int? DaysAgo { get; set; }
    }

    public sealed partial class SeedData
    {
        public List<StoredInvoice> Invoices { get; set; } = new();
    }

    public static class InvoiceLists
    {
        /// <summary>Seeded invoices carry DaysAgo instead of dates; turn them into dates once (Gate held).</summary>
        public static void Settle(Store store)
        {
            foreach (StoredInvoice invoice in store.Data.Invoices.Where(i => i.DaysAgo != null))
            {
                invoice.GeneratedDate = DateTime.Now.Date.AddDays(-invoice.DaysAgo.Value).AddHours(12);
                invoice.Month ??= invoice.GeneratedDate.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture);
                invoice.DueDate = invoice.GeneratedDate.Date.AddDays(15);
                invoice.DaysAgo = null;
            }
        }

        public static readonly (string Value, string Text)[] PaymentStatuses =
            { ("1", "In Process"), ("2", "Send To Client"), ("3", "Paid"), ("4", "Hold") };
    }
}

namespace RenbeNor.Api.Endpoints
{
    public sealed record InvoiceSelectItemDto(string Value, string Text);

    /// <summary>GetInvoiceModel.</summary>
    public sealed record InvoiceRowDto(int Id, int ClientId, string ClientName, string Month, string DepartmentName,
        DateTime GeneratedDate, DateTime DueDate, string PaymentStatus, bool Status);

    /// <summary>InvoiceByIdResponseModel.</summary>
    public sealed record InvoiceDto(int Id, string Month, DateTime GeneratedDate, int ClientId, string ClientName, string InvoiceHtml,
        int DepartmentId, string CreatedBy, bool Status, string PaymentStatus, DateTime DueDate, string ApprovedBy);

    /// <summary>ProjectsDetail.</summary>
    public sealed record InvoiceRowDetailDto(string MonthYear, int ProjectId, string ProjectName, string ModuleId, string Module,
        double HourBilled, double AmountInUsd, double HourlyRate);

    public sealed record InvoiceProjectsDto(string InvoiceIds, List<InvoiceRowDetailDto> ProjectsDetails);

    /// <summary>CreateInvoiceModel / UpdateInvoiceModel.</summary>
    public sealed record InvoiceInput(int Id, string Month, int ClientId, string InvoiceHtml, int DepartmentId, DateTime DueDate);

    /// <summary>UpdateInvoicePaymentStatus { id, paymentStatus } or LockInvoiceModel { id, status }.</summary>
    public sealed record InvoiceStatusInput(int Id, string PaymentStatus, bool? Status, int DepartmentId);

    public static class InvoiceEndpoints
    {
        private static readonly string[] Users = { Roles.Admin, Roles.BDM, Roles.ProjectManager, Roles.HOD };

        public static RouteGroupBuilder MapInvoiceEndpoints(this RouteGroupBuilder api)
        {
            RouteGroupBuilder g = api.MapGroup("Invoice").WithTags("Invoice").RequireAuthorization(p => p.RequireRole(Users));
            g.MapGet("GetInvoicePaymentStatusFilter", () => Statuses(true));
            g.MapGet("GetPaymentStatuses", () => Statuses(false));
            g.MapGet("", GetInvoices);
            g.MapGet("{id:int}", GetInvoice);
            g.MapGet("GetInvoiceProjectsDetails", GetProjectsDetails);
            g.MapPost("", CreateInvoice);
            g.MapPut("", UpdateInvoice);
            g.MapPut("UpdatePaymentStatusOrLockStatus", UpdateStatus);
            g.MapDelete("DeleteInvoiceById", DeleteInvoice);
            return g;
        }

        /// <summary>A refused DELETE: the client reads its body as ResponseModel&lt;bool&gt;, so the model is false, not null.</summary>
        private static IResult Refuse(int status, string message) =>
            Results.Json(new Envelope<bool>(new List<string> { message }, false), statusCode: status);

        private static IResult Statuses(bool withAll) =>
            Answer.Ok((withAll ? InvoiceLists.PaymentStatuses.Prepend((Value: "0", Text: "All")) : InvoiceLists.PaymentStatuses)
                .Select(s => new InvoiceSelectItemDto(s.Value, s.Text)).ToList(), "Payment statuses fetched successfully.");

        /// <summary>The department the caller works in: any (0) or the one asked for an Admin, their own for the others.</summary>
        private static int DepartmentOf(User me, int? departmentId) =>
            me.Role == Roles.Admin ? departmentId ?? 0 : me.DepartmentId;

        private static bool Sees(User me, StoredInvoice invoice) => me.Role == Roles.Admin || invoice.DepartmentId == me.DepartmentId;

        private static string ClientName(Store store, int clientId) => store.Data.Clients.FirstOrDefault(c => c.Id == clientId)?.Name;

        private static IResult GetInvoices(string paymentStatus, bool? status, int? clientId, string fromDate, string toDate, int? departmentId, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                InvoiceLists.Settle(store);
                User me = store.CurrentUser(http.User);
                int department = DepartmentOf(me, departmentId);
                DateTime? from = ParseDate(fromDate), to = ParseDate(toDate);
                List<InvoiceRowDto> list = store.Data.Invoices
                    .Where(i => (department == 0 || i.DepartmentId == department)
                        && (string.IsNullOrEmpty(paymentStatus) || paymentStatus == "0" || i.PaymentStatus == paymentStatus)
                        && (status == null || i.Status == status)
                        && (clientId is not > 0 || i.ClientId == clientId)
                        && (from == null || i.GeneratedDate.Date >= from.Value.Date)
                        && (to == null || i.GeneratedDate.Date <= to.Value.Date))
                    .OrderByDescending(i => i.GeneratedDate)
                    .Select(i => new InvoiceRowDto(i.Id, i.ClientId, ClientName(store, i.ClientId), i.Month, store.DepartmentName(i.DepartmentId),
                        i.GeneratedDate, i.DueDate, i.PaymentStatus, i.Status))
                    .ToList();
                return Answer.Ok(list, list.Count == 0 ? "No invoices found." : "Invoices fetched successfully.");
            }
        }

        private static IResult GetInvoice(int id, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                InvoiceLists.Settle(store);
                StoredInvoice i = store.Data.Invoices.FirstOrDefault(x => x.Id == id);
                if (i == null || !Sees(store.CurrentUser(http.User), i))
                {
                    return Answer.GetFail("Invoice not found.");
                }

                return Answer.Ok(new InvoiceDto(i.Id, i.Month, i.GeneratedDate, i.ClientId, ClientName(store, i.ClientId), i.InvoiceHtml,
                    i.DepartmentId, store.FindUser(i.CreatedBy)?.UserName, i.Status, i.PaymentStatus, i.DueDate,
                    store.FindUser(i.ApprovedBy)?.UserName), "Invoice fetched successfully.");
            }
        }

        private static IResult GetProjectsDetails(int? clientId, string fromDate, string toDate, int? departmentId, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                Client client = store.Data.Clients.FirstOrDefault(c => c.Id == clientId && !c.IsDeleted);
                if (client == null)
                {
                    return Answer.GetFail("Please select client");
                }

                int department = DepartmentOf(store.CurrentUser(http.User), departmentId);
                DateTime? from = ParseDate(fromDate), to = ParseDate(toDate);
                var rows = new List<InvoiceRowDetailDto>();
                var invoiceIds = new List<string>();

                // Billable (fixed or hourly) active projects of the client in the department.
                foreach (StoredProject project in store.Data.Projects.Where(p => p.ClientId == client.Id && p.IsActive == 1 && p.IsBilling != 3
                    && (department == 0 || p.DepartmentIds.Contains(department))).OrderBy(p => p.Name))
                {
                    var billed = ProjectMath.LogsOf(store, project.Id, from, to)
                        .GroupBy(l => (Month: new DateTime(l.Date.Year, l.Date.Month, 1), l.ModuleId))
                        .Select(g => (g.Key.Month, g.Key.ModuleId, Minutes: g.Sum(ProjectMath.BilledMinutes)))
                        .Where(x => x.Minutes > 0)
                        .OrderBy(x => x.Month)
                        .ToList();
                    foreach (var (month, moduleId, minutes) in billed)
                    {
                        StoredModule module = store.Data.ProjectModules.FirstOrDefault(m => m.Id == moduleId);
                        rows.Add(new InvoiceRowDetailDto(month.ToString("MMMM yyyy", CultureInfo.InvariantCulture), project.Id, project.Name,
                            moduleId, module?.Name, Math.Round(minutes / 60.0, 2), 0, 0));
                    }

                    if (billed.Count > 0 && !string.IsNullOrWhiteSpace(project.InvoiceProjectID))
                    {
                        invoiceIds.Add(project.InvoiceProjectID.Trim());
                    }
                }

                return Answer.Ok(new InvoiceProjectsDto(string.Join(",", invoiceIds.Distinct()), rows),
                    rows.Count == 0 ? "No billed work of this client in the period; add the rows by hand." : "Project details fetched successfully.");
            }
        }

        private static IResult CreateInvoice(InvoiceInput input, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                Client client = store.Data.Clients.FirstOrDefault(c => c.Id == input?.ClientId && !c.IsDeleted);
                if (client == null)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, "Please select client");
                }

                if (string.IsNullOrWhiteSpace(input.InvoiceHtml))
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, "Please Add Record");
                }

                var invoice = new StoredInvoice
                {
                    Id = store.Data.Invoices.Select(i => i.Id).DefaultIfEmpty(0).Max() + 1,
                    Month = string.IsNullOrWhiteSpace(input.Month) ? DateTime.Now.ToString("MMMM", CultureInfo.InvariantCulture) : input.Month.Trim(),
                    GeneratedDate = DateTime.Now,
                    ClientId = client.Id,
                    InvoiceHtml = input.InvoiceHtml,
                    DepartmentId = store.FindDepartment(input.DepartmentId) != null ? input.DepartmentId : client.DepartmentId,
                    CreatedBy = me.Id,
                    DueDate = input.DueDate == default ? DateTime.Now.Date.AddDays(15) : input.DueDate,
                };
                store.Data.Invoices.Add(invoice);
                return Answer.Ok(true, "Invoice created successfully.");
            }
        }

        /// <summary>The invoice the caller may change, or the answer refusing it.</summary>
        private static (StoredInvoice Invoice, IResult Refusal) Changeable(Store store, User me, int id, string locked)
        {
            StoredInvoice invoice = store.Data.Invoices.FirstOrDefault(i => i.Id == id);
            if (invoice == null || !Sees(me, invoice))
            {
                return (null, Refuse(StatusCodes.Status404NotFound, "Invoice not found."));
            }

            return invoice.Status && locked != null ? (null, Refuse(StatusCodes.Status400BadRequest, locked)) : (invoice, null);
        }

        private static IResult UpdateInvoice(InvoiceInput input, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                var (invoice, refusal) = Changeable(store, store.CurrentUser(http.User), input?.Id ?? 0, "An approved invoice can't be changed.");
                if (refusal != null)
                {
                    return refusal;
                }

                if (string.IsNullOrWhiteSpace(input.InvoiceHtml))
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, "Please Add Record");
                }

                invoice.InvoiceHtml = input.InvoiceHtml;
                if (input.DueDate != default) invoice.DueDate = input.DueDate;
                return Answer.Ok(true, "Invoice updated successfully.");
            }
        }

        private static IResult UpdateStatus(InvoiceStatusInput input, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                if (input?.Status is bool approve)
                {
                    if (me.Role == Roles.BDM)
                    {
                        return Answer.Fail(StatusCodes.Status400BadRequest, "Only an Admin, PM or HOD can approve invoices.");
                    }

                    var (locking, notFound) = Changeable(store, me, input.Id, null);
                    if (notFound != null)
                    {
                        return notFound;
                    }

                    locking.Status = approve;
                    locking.ApprovedBy = approve ? me.Id : null;
                    return Answer.Ok(true, approve ? "Invoice approved." : "Invoice unapproved.");
                }

                string payment = input?.PaymentStatus;
                if (!InvoiceLists.PaymentStatuses.Any(s => s.Value == payment))
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, "Please select a payment status.");
                }

                if (me.Role == Roles.BDM && payment is "2" or "3")
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, "Only an Admin, PM or HOD can mark an invoice sent or paid.");
                }

                var (invoice, refusal) = Changeable(store, me, input.Id, "Unapprove the invoice to change its payment status.");
                if (refusal != null)
                {
                    return refusal;
                }

                invoice.PaymentStatus = payment;
                return Answer.Ok(true, "Payment status updated successfully.");
            }
        }

        private static IResult DeleteInvoice(int? id, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                var (invoice, refusal) = Changeable(store, store.CurrentUser(http.User), id ?? 0, "An approved invoice can't be deleted.");
                if (refusal != null)
                {
                    return refusal;
                }

                store.Data.Invoices.Remove(invoice);
                return Answer.Ok(true, "Invoice deleted successfully.");
            }
        }

        /// <summary>
        /// The page sends DateTime.ToString() of the browser's culture (en-US as a rule, which the
        /// invariant culture reads too); day-first dates are tried last.
        /// </summary>
        private static DateTime? ParseDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out DateTime d)) return d;
            string[] dayFirst = { "dd/MM/yyyy HH:mm:ss", "d/M/yyyy H:mm:ss", "dd/MM/yyyy", "dd-MM-yyyy HH:mm:ss", "dd.MM.yyyy HH:mm:ss" };
            return DateTime.TryParseExact(text, dayFirst, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d) ? d : null;
        }
    }
}
