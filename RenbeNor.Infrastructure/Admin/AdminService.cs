/*
 * Keeps the admin's chosen manager and department in memory and mirrors them in browser local
 * storage under the keys "Manager" and "DepartMent". InitializeAsync must run first to load saved
 * values. The setters write both places and then raise OnChange, while the clear methods empty the
 * property and remove the key without raising it.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;

namespace RenbeNor.Infrastructure.Services.Admin
{
    public class AdminService
    {
        private readonly ILocalStorageService _localStorageService;
        public NavigationManager _navigationManager;
        public string SelectedManager { get; set; }
        public string SelectedDepartMent { get; set; }
        public AdminService(ILocalStorageService localStorageService, NavigationManager navigationManager)
        {
            _localStorageService = localStorageService;
            _navigationManager = navigationManager;
        }
        public async Task InitializeAsync()
        {
           SelectedManager = await _localStorageService.GetItemAsStringAsync("Manager");

           SelectedDepartMent = await _localStorageService.GetItemAsStringAsync("DepartMent");
        }
        public async Task SetSelectedManager(string managerId)
        {
            SelectedManager = managerId;
            await _localStorageService.SetItemAsStringAsync("Manager", managerId);
            OnPropertyChanged();
        }
        public async Task SetSelectedDepartMent(string DepartMentId)
        {
            SelectedDepartMent = DepartMentId;
            await _localStorageService.SetItemAsStringAsync("DepartMent", DepartMentId);
            OnPropertyChanged();
        }
        /// <summary>
        /// Reads whatever key is passed, not only "Manager", and does not update SelectedManager.
        /// </summary>
        public async Task<string> GetSelectedManager(string value)
        {
            return await _localStorageService.GetItemAsStringAsync(value);
        }
        public async Task ClearManagerAsync()
        {
            // Cleared to an empty string rather than null, so after clearing, the property differs
            // from its value before InitializeAsync.
            SelectedManager = "";
            await _localStorageService.RemoveItemAsync("Manager");
        }
        public async Task ClearDepartMentAsync()
        {
            SelectedDepartMent = "";
            await _localStorageService.RemoveItemAsync("DepartMent");
        }
        public event Action OnChange;

        protected virtual void OnPropertyChanged()
        {
            OnChange?.Invoke();
        }
    }
}
