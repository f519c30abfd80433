/*
 * Renders a month grid of attendance: a header with one column per day of selectedDate's month,
 * then one row per employee group, whose cells combine the group's day record with any matching
 * biometric log, and below it a Bootstrap modal that shows one log in detail. Each render reads
 * the parameter lists directly. Clicking a biometric chip calls GetBioMetricDetails, which stores
 * that log in getBioMatricAttendance, and the re-render after the click fills the modal from that
 * shared field. OnInitializedAsync loads UserID for the own-profile link, and OnParametersSet sets
 * AttendanceLoading, which picks a spinner or a no-records row for an empty list.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Infrastructure.Services.ToastService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Attendance;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Domain.ViewModels.Dashboard;

namespace RenbeNor.Components.Attendance
{
	public class AttendanceViewComponent:ComponentBase
	{
		[Inject]
		private ToastService ToastService { get; set; }

		[Inject]
		private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

		/// <summary>
		/// Only its year and month are used: they set the number of day columns and filter which
		/// day records and cells belong to the grid.
		/// </summary>
		[Parameter] public DateTime selectedDate { get; set; }
		[Parameter]
		public List<EmployeeAttendanceVM> employeeAttendances { get; set; } = new List<EmployeeAttendanceVM>();

		/// <summary>
		/// One table row per entry, in list order; a null or empty list renders the spinner or the
		/// no-records row instead.
		/// </summary>
		[Parameter]
		public List<GroupedAttendanceData> employeAttendanceList { get; set; } = new List<GroupedAttendanceData>();

		/// <summary>
		/// Searched linearly for every past day cell with a dated record, matching EmployeeCode to
		/// the row's EmployeeNumber and AttendanceDate to the cell's midnight date; a null list
		/// throws from that search.
		/// </summary>
		[Parameter]
		public List<GetBioMatricAttendanceLogsResponse> BioMatricAttendanceLogs { get; set; } = new List<GetBioMatricAttendanceLogsResponse>();
		/// <summary>
		/// Static and shared by every instance, so it must not be changed at run time. Keys are
		/// case-sensitive, and several codes share one style: "A", "Ab" and "AB" all give the
		/// absent row with "AB" text, and "WO" renders like "H". Any code not listed falls back to
		/// the "A" entry through GetStatusStyle.
		/// </summary>
		private static Dictionary<string, (string rowClass, string chipClass, string displayText)> AttendanceStatusStyles = new Dictionary<string, (string rowClass, string chipClass, string displayText)>
		{
			{ "P", ("present", "Present_status", "P") },
			{ "HA", ("halfDay", "halfDay_status", "HA") },
			{ "HL", ("halfDay", "halfDay_status", "HL") },
			{ "H", ("holiday", "", "H") },
			{ "WO", ("holiday", "", "H") },
			{ "A", ("absent", "absent_status", "AB") },
			{ "L", ("leave", "Leave_status", "L") },
			{ "Ab", ("absent", "absent_status", "AB") },
			{ "AB", ("absent", "absent_status", "AB") },
			{ "HA_CL", ("halfDay", "Leave_status", "½CL") },
			{ "HA_LWP", ("halfDay", "Leave_status", "½LWP") },
			{ "HA_PL", ("halfDay", "Leave_status", "½PL") },
			{ "HA_SL", ("halfDay", "Leave_status", "½SL") },
			{ "½P", ("holiday", "halfDayAbsent_status", "½P") },
			{ "WOP", ("holiday", "Present_status", "WO½P") },
			{ "HA_Leave", ("halfDay", "Leave_status", "HA_Leave") },
			{ "SL", ("sickLeave", "Leave_status", "SL") }
		};
		/// <summary>
		/// Each constant's value equals one key of AttendanceStatusStyles; HP holds the key "½P".
		/// </summary>
		private static class StatusCodesForAttendance
		{
			public const string p = "P";
			public const string HA = "HA";
			public const string HL = "HL";
			public const string H = "H";
			public const string WO = "WO";
			public const string A = "A";
			public const string L = "L";
			public const string Ab = "Ab";
			public const string AB = "AB";
			public const string HA_CL = "HA_CL";
			public const string HA_LWP = "HA_LWP";
			public const string HA_PL = "HA_PL";
			public const string HA_SL = "HA_SL";
			public const string HP = "½P";
			public const string WOP = "WOP";
			public const string HA_Leave = "HA_Leave";
			public const string SL = "SL";
		}

		/// <summary>
		/// Null until the first biometric chip is clicked, which is why every modal field reads it
		/// with the null-conditional operator.
		/// </summary>
		public GetBioMatricAttendanceLogsResponse getBioMatricAttendance { get; set; }
		/// <summary>
		/// Compared with each row's EmployeeId to choose the profile link; it stays null until
		/// OnInitializedAsync finishes.
		/// </summary>
		public string UserID { get; set; }
		/// <summary>
		/// This starts true so that an empty list renders the spinner until data arrives, rather
		/// than the "No records found" row. The parents hand a new list once their load ends, so
		/// any list after the first one ends the spinner, an empty one too.
		/// </summary>
		public bool AttendanceLoading { get; set; } = true;
		/// <summary>
		/// The first list instance this component received; later lists are compared with it by
		/// reference, not by content.
		/// </summary>
		private List<GroupedAttendanceData> firstAttendanceList;
		protected override void OnParametersSet()
		{
			firstAttendanceList ??= employeAttendanceList;
			// The && makes the flag one-way: once a different list instance arrives it stays
			// false, even if the parent later passes the first list again. A list filled in place
			// keeps its reference, so the flag stays true. That still shows rows, because the
			// tbody checks Any() before the flag, but a list that stays empty keeps the spinner.
			AttendanceLoading = AttendanceLoading && ReferenceEquals(firstAttendanceList, employeAttendanceList);
		}
		protected override async Task OnInitializedAsync()
		{
			// Blazor can render before this await completes; in that render UserID is null, so
			// rows link to UserProfileDetails until the re-render that follows.
			UserID = await Helper.GetUserIdAsync(AuthenticationStateProvider);
			await base.OnInitializedAsync();
		}
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			await base.OnAfterRenderAsync(firstRender);
		}

		/// <summary>
		/// Runs as the click handler of a biometric chip. The stored value is the log object from
		/// BioMatricAttendanceLogs itself, so setting EmployeeName also writes into the parent's
		/// list entry. AttendanceLoading always ends false, so after a click an empty list later
		/// shows "No records found" rather than the spinner.
		/// </summary>
		public void GetBioMetricDetails(string employeeName, GetBioMatricAttendanceLogsResponse getBioMatricAttendanceLogs)
		{
			AttendanceLoading = true;
			getBioMatricAttendance = new GetBioMatricAttendanceLogsResponse();
			getBioMatricAttendance = getBioMatricAttendanceLogs;
			getBioMatricAttendance.EmployeeName = employeeName;
			AttendanceLoading = false;
		}
		/// <summary>
		/// A null code and an unknown code both give the "A" style. The unknown case comes from the
		/// dictionary's KeyNotFoundException being caught; for example "ab" in lower case yields
		/// ("absent", "absent_status", "AB").
		/// </summary>
		public (string rowClass, string chipClass, string displayText) GetStatusStyle(string statusCodesForReservation)
		{
			try
			{
				if (statusCodesForReservation == null)
				{
					return AttendanceStatusStyles["A"];
				}

				return AttendanceStatusStyles[statusCodesForReservation];
			}
			catch (Exception e)
			{
				return AttendanceStatusStyles["A"];
			}
		}

		/// <summary>
		/// Treats the value as whole minutes: 485 gives 8 hours and 5 minutes, "08:05". Null gives
		/// "00:00". D2 is only a minimum width, so 6000 gives "100:00".
		/// </summary>
		private string FormatBioMetricTime(int? time)
		{
			if (time.HasValue)
			{
				var hours = time.Value / 60;
				var minutes = time.Value % 60;
				return $"{hours:D2}:{minutes:D2}";
			}
			else
			{
				return $"{0:D2}:{0:D2}";
			}
			
		}
		/// <summary>
		/// The digits after the dot are copied as minutes, not converted from a fraction of an
		/// hour: "8.5" pads to "50" and gives "08:50", "12.345" gives "12:34", and "7" gives
		/// "07:00". A null string throws NullReferenceException and a non-numeric hour part throws
		/// FormatException, both out of the render.
		/// </summary>
		private string FormatTime(string time)
		{
			var parts = time.Split('.');
			string hoursStr = parts[0];
			int hours = int.Parse(hoursStr);
			string formattedHours = hours < 10 ? $"0{hours}" : hours.ToString();
			string minutes = parts.Length > 1 ? parts[1].PadRight(2, '0').Substring(0, 2) : "00";
			return formattedHours + ":" + minutes;
		}

		/// <summary>
		/// Each sequence number is a fixed constant tied to its place in this method, and elements
		/// built inside loops reuse the same numbers, so Blazor diffs rows and cells by position.
		/// Any new element needs its own new constant, never a computed one.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			// With an unset selectedDate (year 1, January) this is 31.
			var daysInMonth = DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month);

			__builder.OpenElement(0, "div");
			__builder.AddAttribute(1, "class", "row");
			__builder.OpenElement(2, "div");
			__builder.AddAttribute(3, "class", "col-sm-12");
			__builder.OpenElement(4, "div");
			__builder.AddAttribute(5, "class", "card custom-card team_card");
			__builder.OpenElement(6, "div");
			__builder.AddAttribute(7, "class", "card-body");
			__builder.OpenElement(8, "div");
			__builder.AddAttribute(9, "class", "table-responsive");
			__builder.OpenElement(10, "table");
			__builder.AddAttribute(11, "class", "table table-bordered text-nowrap attendance_layout mb-0");

			__builder.OpenElement(12, "thead");
			__builder.OpenElement(13, "tr");
			__builder.AddMarkupContent(14, "<th scope=\"col\">Name</th>");
			for (int day = 1; day <= daysInMonth; day++)
			{
				__builder.OpenElement(15, "th");
				__builder.AddAttribute(16, "scope", "col");
				__builder.AddContent(17, day);
				__builder.CloseElement();
			}
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(18, "\r\n\t\t\t\t\t\t");

			__builder.OpenElement(19, "tbody");
			if (employeAttendanceList != null && employeAttendanceList.Any())
			{
				foreach (var item in employeAttendanceList)
				{
					__builder.OpenElement(20, "tr");
					__builder.OpenElement(21, "th");
					__builder.OpenElement(22, "div");
					__builder.AddAttribute(23, "class", "userName");
					__builder.OpenElement(24, "a");
					// Relative link: "Profile/MyProfile" when the row is the signed-in user,
					// otherwise "Profile/UserProfileDetails/" followed by the row's EmployeeId.
					__builder.AddAttribute(25, "href", "Profile/" + (UserID == item.EmployeeId ? "MyProfile" : "UserProfileDetails/" + item.EmployeeId));
					__builder.AddContent(26, item.EmployeeName);
					__builder.CloseElement();
					__builder.CloseElement();
					__builder.AddMarkupContent(27, "\r\n\t\t\t\t\t\t\t\t\t\t\t");
					__builder.OpenElement(28, "div");
					__builder.AddAttribute(29, "class", "EMP_no");
					__builder.AddContent(30, item.EmployeeNumber);
					__builder.CloseElement();
					__builder.CloseElement();

					for (int day = 1; day <= daysInMonth; day++)
					{
						// Day records from other months are ignored, and if two records share a
						// date only the first is used.
						var dayData = item.Days.FirstOrDefault(a => a.Date.Day == day && a.Date.Month == selectedDate.Month && a.Date.Year == selectedDate.Year);
						var date = new DateTime(selectedDate.Year, selectedDate.Month, day);

						// Compared against the local clock of the machine running the code. Future
						// records fall to the else branch below, the same as missing ones.
						if (dayData != null && dayData.Date.Date <= DateTime.Now.Date)
						{
							// A dated record gets the full status cell; an undated one shows
							// absent on past days and "--" on today.
							if (dayData.AttendanceData.date.HasValue)
							{
								// Plain DateTime equality compares ticks, so a log whose
								// AttendanceDate carries a time of day does not match the cell's
								// midnight date.
								var biomerticDetails = BioMatricAttendanceLogs.FirstOrDefault(s => s.EmployeeCode == item.EmployeeNumber && s.AttendanceDate == date);
								var bioMetricStyle = GetStatusStyle(biomerticDetails?.StatusCode);
								var attendanceStyle = GetStatusStyle(dayData.AttendanceData.attendanceStatus);
								// The record's own style is used only when its status is not "Ab"
								// and a biometric log exists; otherwise the cell is styled absent.
								// For example "P" with no log shows an "AB" chip, while "P" with a
								// log shows "P".
								var cellStyle = dayData.AttendanceData.attendanceStatus != "Ab" && biomerticDetails != null ? attendanceStyle : GetStatusStyle("Ab");

								// Only the exact "H" code gets the plain holiday cell; "WO" and
								// other codes go through cellStyle.
								if (dayData.AttendanceData.attendanceStatus == "H")
								{
									__builder.OpenElement(31, "td");
									__builder.AddAttribute(32, "class", AttendanceStatusStyles["H"].rowClass);
									__builder.AddContent(33, "H");
									__builder.CloseElement();
								}
								else
								{
									__builder.OpenElement(34, "td");
									__builder.AddAttribute(35, "class", cellStyle.rowClass);
									__builder.OpenElement(36, "div");
									__builder.AddAttribute(37, "class", "attendance_status_info");
									__builder.OpenElement(38, "div");
									__builder.AddAttribute(39, "class", "main_attendance_status " + cellStyle.chipClass);
									__builder.AddContent(40, cellStyle.displayText ?? "Ab");
									__builder.CloseElement();
									__builder.AddMarkupContent(41, "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
									__builder.OpenElement(42, "div");
									__builder.AddAttribute(43, "class", "_BM_attendance");
									__builder.OpenElement(44, "div");
									__builder.AddAttribute(45, "class", "attendance_status_3t");
									__builder.AddMarkupContent(46, "<span class=\"attendance_info renbeNor_info\">3t</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
									__builder.OpenElement(47, "span");
									__builder.AddAttribute(48, "class", "attendance_status renbeNor__attendance");
									// The raw status code is shown here even when the chip above
									// was forced to absent.
									__builder.AddContent(49, dayData.AttendanceData.attendanceStatus ?? "Ab");
									__builder.CloseElement();
									__builder.AddMarkupContent(50, "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
									__builder.OpenElement(51, "span");
									__builder.AddAttribute(52, "class", "attendance_time renbeNor-time");
									// FormatTime throws on a null or non-numeric totalHours, which
									// stops the render.
									__builder.AddContent(53, FormatTime(dayData.AttendanceData.totalHours));
									__builder.CloseElement();
									__builder.CloseElement();

									// Uses the same filter as biomerticDetails, so this is true
									// exactly when biomerticDetails is non-null; the chip below
									// reads it without a null check.
									if (BioMatricAttendanceLogs.Where(s => s.EmployeeCode == item.EmployeeNumber && s.AttendanceDate == date).ToList().Any())
									{
										__builder.OpenElement(54, "div");
										__builder.AddAttribute(55, "class", "attendance_status_bm " + bioMetricStyle.chipClass);
										// These Bootstrap attributes open the modal with id
										// BM_attendance on the client, while the Blazor click
										// handler fills its data.
										__builder.AddAttribute(56, "data-bs-toggle", "modal");
										__builder.AddAttribute(57, "data-bs-target", "#BM_attendance");
										__builder.AddAttribute(58, "title", "Biometric information");
										// The lambda captures this row's item and this cell's
										// biomerticDetails, both scoped to their loop iteration,
										// so each chip opens its own log.
										__builder.AddAttribute(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetBioMetricDetails(item.EmployeeName, biomerticDetails)));
										__builder.AddMarkupContent(60, "<span class=\"attendance_info renbeNor_info\">BM</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
										__builder.OpenElement(61, "span");
										__builder.AddAttribute(62, "class", "attendance_status  renbeNor__attendance");
										__builder.AddContent(63, biomerticDetails.StatusCode);
										__builder.CloseElement();
										__builder.AddMarkupContent(64, "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
										__builder.OpenElement(65, "span");
										__builder.AddAttribute(66, "class", "attendance_time renbeNor-time");
										__builder.AddContent(67, FormatBioMetricTime(biomerticDetails.Duration));
										__builder.CloseElement();
										__builder.CloseElement();
									}
									else
									{
										// With no matching log the chip is fixed markup showing
										// "AB" and "0.00".
										__builder.AddMarkupContent(68, "<div class=\"attendance_status_bm absent_status\"><span class=\"attendance_info renbeNor_info\">BM</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_status  renbeNor__attendance\">AB</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_time renbeNor-time\">0.00</span></div>");
									}
									__builder.CloseElement();
									__builder.CloseElement();
									__builder.CloseElement();
								}
							}
							else if (dayData.Date.Date < DateTime.Now.Date)
							{
								// A past record with no attendance date gets the same full absent
								// cell as a past weekday with no record.
								__builder.AddMarkupContent(69, "<td class=\"absent\"><div class=\"attendance_status_info\"><div class=\"main_attendance_status absent_status\">Ab</div>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<div class=\"_BM_attendance\"><div class=\"attendance_status_3t absent_status\" title=\"3T Status\"><span class=\"attendance_info renbeNor_info\">3t</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_status  renbeNor__attendance\">AB</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_time renbeNor-time\">0.00</span></div>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<div class=\"attendance_status_bm absent_status\"><span class=\"attendance_info renbeNor_info\">BM</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_status  renbeNor__attendance\">AB</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_time renbeNor-time\">0.00</span></div></div></div></td>");
							}
							else
							{
								__builder.AddMarkupContent(70, "<td>--</td>");
							}
						}
						else
						{
							// This branch covers days with no record and days whose record is in
							// the future. Weekends show "H" whether past or future, past weekdays
							// show absent, and today or later weekdays show "--".
							if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
							{
								__builder.OpenElement(71, "td");
								__builder.AddAttribute(72, "class", AttendanceStatusStyles["H"].rowClass);
								__builder.AddContent(73, "H");
								__builder.CloseElement();
							}
							else if (date.Date < DateTime.Now.Date)
							{
								__builder.AddMarkupContent(74, "<td class=\"absent\"><div class=\"attendance_status_info\"><div class=\"main_attendance_status absent_status\">Ab</div>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<div class=\"_BM_attendance\"><div class=\"attendance_status_3t absent_status\" title=\"3T Status\"><span class=\"attendance_info renbeNor_info\">3t</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_status  renbeNor__attendance\">AB</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_time renbeNor-time\">0.00</span></div>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<div class=\"attendance_status_bm absent_status\"><span class=\"attendance_info renbeNor_info\">BM</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_status  renbeNor__attendance\">AB</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_time renbeNor-time\">0.00</span></div></div></div></td>");
							}
							else
							{
								__builder.AddMarkupContent(75, "<td>--</td>");
							}
						}
					}
					__builder.CloseElement();
				}
			}
			else if (AttendanceLoading)
			{
				// The fixed colspan of 33 covers the widest month: one name column plus 31 day
				// columns.
				__builder.AddMarkupContent(76, "<tr><td class=\"text-center p-2 m-2\" colspan=\"33\"><div class=\"d-flex justify-content-center\"><div class=\"spinner-border\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div></div></td></tr>");
			}
			else
			{
				__builder.AddMarkupContent(77, "<tr><td colspan=\"33\"><div class=\"no-data-found py-4\">\r\n\t\t\t\t\t\t\t\t\t\t\tNo records found<i class=\"bi bi-exclamation-triangle ms-2 fw-semibold\"></i></div></td></tr>");
			}
			// Closes, in order, the tbody, the table, the table-responsive div, the card body, the
			// card and the column; the outer row stays open so the modal below sits inside it.
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(78, "\r\n\t\r\n\t");

			__builder.OpenElement(79, "div");
			__builder.AddAttribute(80, "class", "modal fade BM_attendance_modal");
			__builder.AddAttribute(81, "id", "BM_attendance");
			__builder.OpenElement(82, "div");
			__builder.AddAttribute(83, "class", "modal-dialog modal-dialog-centered");
			__builder.AddAttribute(84, "role", "document");
			__builder.OpenElement(85, "div");
			__builder.AddAttribute(86, "class", "modal-content tx-size-sm");
			__builder.AddMarkupContent(87, "<div class=\"modal-header\"><h5 class=\"mb-0\">Biometric Detail</h5>\r\n\t\t\t\t\t<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button></div>\r\n\t\t\t\t");
			__builder.OpenElement(88, "div");
			__builder.AddAttribute(89, "class", "modal-body p-4 pb-5");
			__builder.OpenElement(90, "div");
			__builder.AddAttribute(91, "class", "BM_attendance_modalcontent");

			__builder.OpenElement(92, "div");
			__builder.AddAttribute(93, "class", "mainflex_box");
			__builder.AddMarkupContent(94, "<div class=\"leftBox\"><p><strong>Employee Name:</strong></p></div>\r\n\t\t\t\t\t\t\t");
			__builder.OpenElement(95, "div");
			__builder.AddAttribute(96, "class", "rightBox");
			__builder.OpenElement(97, "p");
			// Before any chip is clicked these fields render empty, because the null-conditional
			// reads return null.
			__builder.AddContent(98, getBioMatricAttendance?.EmployeeName);
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(99, "\r\n\t\t\t\t\t\t");

			__builder.OpenElement(100, "div");
			__builder.AddAttribute(101, "class", "mainflex_box");
			__builder.AddMarkupContent(102, "<div class=\"leftBox\"><p><strong>Employee Number:</strong></p></div>\r\n\t\t\t\t\t\t\t");
			__builder.OpenElement(103, "div");
			__builder.AddAttribute(104, "class", "rightBox");
			__builder.OpenElement(105, "p");
			__builder.AddContent(106, getBioMatricAttendance?.EmployeeCode);
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(107, "\r\n\t\t\t\t\t\t");

			__builder.OpenElement(108, "div");
			__builder.AddAttribute(109, "class", "mainflex_box");
			__builder.AddMarkupContent(110, "<div class=\"leftBox\"><p><strong>Attendance Date:</strong></p></div>\r\n\t\t\t\t\t\t\t");
			__builder.OpenElement(111, "div");
			__builder.AddAttribute(112, "class", "rightBox");
			__builder.OpenElement(113, "p");
			__builder.AddContent(114, getBioMatricAttendance?.AttendanceDate.ToString("yyyy-MM-dd"));
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(115, "\r\n\t\t\t\t\t\t");

			__builder.OpenElement(116, "div");
			__builder.AddAttribute(117, "class", "mainflex_box");
			__builder.AddMarkupContent(118, "<div class=\"leftBox\"><p><strong>Status Code:</strong></p></div>\r\n\t\t\t\t\t\t\t");
			__builder.OpenElement(119, "div");
			__builder.AddAttribute(120, "class", "rightBox");
			__builder.OpenElement(121, "p");
			__builder.AddContent(122, getBioMatricAttendance?.StatusCode);
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(123, "\r\n\t\t\t\t\t\t");

			__builder.OpenElement(124, "div");
			__builder.AddAttribute(125, "class", "mainflex_box");
			__builder.AddMarkupContent(126, "<div class=\"leftBox\"><p><strong>Duration:</strong></p></div>\r\n\t\t\t\t\t\t\t");
			__builder.OpenElement(127, "div");
			__builder.AddAttribute(128, "class", "rightBox");
			__builder.OpenElement(129, "p");
			// The raw minute count, shown next to its formatted form below.
			__builder.AddContent(130, getBioMatricAttendance?.Duration);
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(131, "\r\n\t\t\t\t\t\t");

			__builder.OpenElement(132, "div");
			__builder.AddAttribute(133, "class", "mainflex_box");
			__builder.AddMarkupContent(134, "<div class=\"leftBox\"><p><strong>Duration Time:</strong></p></div>\r\n\t\t\t\t\t\t\t");
			__builder.OpenElement(135, "div");
			__builder.AddAttribute(136, "class", "rightBox");
			__builder.OpenElement(137, "p");
			// FormatBioMetricTime turns a null into "00:00", so an unfilled modal shows that value
			// while the other fields are blank.
			__builder.AddContent(138, FormatBioMetricTime(getBioMatricAttendance?.Duration));
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(139, "\r\n\t\t\t\t\t\t");

			__builder.OpenElement(140, "div");
			__builder.AddAttribute(141, "class", "mainflex_box");
			__builder.AddMarkupContent(142, "<div class=\"leftBox\"><p><strong>In Time:</strong></p></div>\r\n\t\t\t\t\t\t\t");
			__builder.OpenElement(143, "div");
			__builder.AddAttribute(144, "class", "rightBox");
			__builder.OpenElement(145, "p");
			// The hh and tt specifiers give a 12-hour clock with the current culture's AM/PM
			// designator.
			__builder.AddContent(146, getBioMatricAttendance?.InTime.ToString("yyyy-MM-dd hh:mm tt"));
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(147, "\r\n\t\t\t\t\t\t");

			__builder.OpenElement(148, "div");
			__builder.AddAttribute(149, "class", "mainflex_box");
			__builder.AddMarkupContent(150, "<div class=\"leftBox\"><p><strong>Out Time:</strong></p></div>\r\n\t\t\t\t\t\t\t");
			__builder.OpenElement(151, "div");
			__builder.AddAttribute(152, "class", "rightBox");
			__builder.OpenElement(153, "p");
			__builder.AddContent(154, getBioMatricAttendance?.OutTime.ToString("yyyy-MM-dd hh:mm tt"));
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(155, "\r\n\t\t\t\t\t\t");

			__builder.OpenElement(156, "div");
			__builder.AddAttribute(157, "class", "mainflex_box");
			__builder.AddMarkupContent(158, "<div class=\"leftBox\"><p><strong>Punch Record:</strong></p></div>\r\n\t\t\t\t\t\t\t");
			__builder.OpenElement(159, "div");
			__builder.AddAttribute(160, "class", "rightBox");
			__builder.OpenElement(161, "p");
			// AddContent writes the punch records as encoded text, not as markup.
			__builder.AddContent(162, getBioMatricAttendance?.PunchRecords);
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();

			// Closes the content wrapper, modal body, modal content, dialog and the modal itself.
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			// Closes the outer row div, which holds the table card and the biometric modal.
			__builder.CloseElement();
		}
	}
}
