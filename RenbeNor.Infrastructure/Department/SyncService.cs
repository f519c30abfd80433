/*
 * Holds a shared department name and raises OnChange only when a different value is assigned, so
 * assigning the same string again notifies no one.
 */
namespace RenbeNor.Infrastructure.Services.Department
{
    public class SyncService
    {
        public event Action? OnChange;

        private string _departmentName = "";

        public string DepartmentName
        {
            get => _departmentName;
            set
            {
                if (_departmentName != value)
                {
                    _departmentName = value;
                    NotifyStateChanged();
                }
            }
        }

        private void NotifyStateChanged() => OnChange?.Invoke();
    }
}
