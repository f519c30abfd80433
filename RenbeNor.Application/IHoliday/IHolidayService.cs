/*
 * Declares async create, update, delete and read operations for holidays, each wrapped in
 * ResponseModel. The same upsert model feeds both add and update.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Domain.Models.Holiday;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Holiday;

namespace RenbeNor.Application.Interfaces.IServices.IHoliday
{
    public interface IHolidayService
    {
        /// <summary>
        /// Adding returns an int payload, while updating returns only a bool.
        /// </summary>
        Task<ResponseModel<int>> AddHolidayAsync(HolidayUpSertModel holidayModel);
        Task<ResponseModel<bool>> UpdateHolidayAsync(HolidayUpSertModel holidayModel);
        Task<ResponseModel<bool>> DeleteHolidayAsync(int id);
        /// <summary>
        /// Holiday lists are requested per year, given as an int.
        /// </summary>
        Task<ResponseModel<List<HolidayModel>>> GetAllHolidayAsync(int year);
        Task<ResponseModel<HolidayModel>> GetAllHolidayByIdAsync(int id);
    }
}
