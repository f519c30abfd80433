namespace RenbeNor.Components.Common
{
    /// <summary>The kinds of alert a page can raise.</summary>
    public enum TMessageType
    {
        warning,
    }

    /// <summary>
    /// The page-wide alert (ProjectDetail's resource filter raises "No record(s) Found ..."): the
    /// last message and its kind, and the event a listening component redraws on.
    /// </summary>
    public static class AlertMessage
    {
        public static string Message { get; private set; }

        public static TMessageType Type { get; private set; }

        public static event Action OnChange;

        public static void SetAlert(string message, TMessageType type)
        {
            Message = message;
            Type = type;
        }

        /// <summary>Tells the listeners to show the current alert.</summary>
        public static void stateHasChanged() => OnChange?.Invoke();
    }
}
