namespace RenbeNor.Domain.Models.Lead
{
    /// <summary>
    /// The lead statuses that close a lead without a last comment: choosing one in the grid's
    /// status dropdown skips the comment modal (the values of Lead/lead-status).
    /// </summary>
    public enum LeadStateValues
    {
        RejectDBUpdate = 12,
        NotPlatformProfile = 13,
        RejectedOnCall = 14
    }

    /// <summary>
    /// The same three statuses as the grid names them when its open dropdown is closed: a status
    /// of these is saved then, since no comment modal was opened for it.
    /// </summary>
    public enum StatusType
    {
        Alert = LeadStateValues.RejectDBUpdate,
        Remark = LeadStateValues.NotPlatformProfile,
        FollowUp = LeadStateValues.RejectedOnCall
    }
}
