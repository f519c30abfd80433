namespace RenbeNor.Infrastructure.Services
{
    /// <summary>
    /// Tells the components that show the signed-in user's profile that it has changed.
    /// </summary>
    public class SyncUserProfileService
    {
        public event Action? OnChange;

        public void SyncProfile() => OnChange?.Invoke();
    }
}
