/*
 * Describes the lead tracker's JSON reply, mapped with Newtonsoft attributes. LeadResponseModel
 * holds two counts and a results object. That object splits into LeadDataGet, holding the grid
 * rows and stage totals, and LeadDataGetCount, holding breakdowns by status, platform, sales
 * person and tech lead. Each serialized property names its key through JsonProperty, and two grid
 * properties are marked JsonIgnore to hold display state only.
 */
using Newtonsoft.Json;

namespace RenbeNor.Domain.Models.Lead;

/// <summary>
/// Gives leadCount and wonCount for each sales person id and name.
/// </summary>
public class LeadBySalesPerson
{
    [JsonProperty("salesPersonId")]
    public string salesPersonId { get; set; }

    [JsonProperty("salesPersonName")]
    public string salesPersonName { get; set; }

    [JsonProperty("leadCount")]
    public int leadCount { get; set; }

    [JsonProperty("wonCount")]
    public int wonCount { get; set; }
}

/// <summary>
/// Gives one count per lead status reason. The class holds no total, so any total comes from adding
/// the fields, e.g. 4 open plus 1 deadOther gives 5.
/// </summary>
public class LeadByStatus
{
    [JsonProperty("openLeadsCount")]
    public int openLeadsCount { get; set; }

    [JsonProperty("clientNotRespondCount")]
    public int clientNotRespondCount { get; set; }

    [JsonProperty("interviewFailedCount")]
    public int interviewFailedCount { get; set; }

    [JsonProperty("rateOrEstimationCount")]
    public int rateOrEstimationCount { get; set; }

    [JsonProperty("failedToResponseOnTimeCount")]
    public int failedToResponseOnTimeCount { get; set; }

    [JsonProperty("outOffTeamDomainCount")]
    public int outOffTeamDomainCount { get; set; }

    [JsonProperty("requirementNotClearCount")]
    public int requirementNotClearCount { get; set; }

    [JsonProperty("deadOther")]
    public int deadOther { get; set; }
}

/// <summary>
/// Carries the same counts as LeadBySalesPerson, keyed instead by assignedPersonId and
/// assignedPersonName.
/// </summary>
public class LeadByTechLead
{
    [JsonProperty("assignedPersonId")]
    public string assignedPersonId { get; set; }

    [JsonProperty("assignedPersonName")]
    public string assignedPersonName { get; set; }

    [JsonProperty("leadCount")]
    public int leadCount { get; set; }

    [JsonProperty("wonCount")]
    public int wonCount { get; set; }
}

/// <summary>
/// Represents one grid row. skills, skillNames and assignedToNames are each a single string, so any
/// list they carry is kept as text.
/// </summary>
public class LeadMainGridModel
{
    [JsonProperty("leadId")]
    public int leadId { get; set; }

    [JsonProperty("leadTitle")]
    public string leadTitle { get; set; }

    [JsonProperty("clientName")]
    public string clientName { get; set; }

    [JsonProperty("salesPersonId")]
    public string salesPersonId { get; set; }

    [JsonProperty("salesPersonName")]
    public string salesPersonName { get; set; }

    /// <summary>
    /// leadPlatform and leadStatus are integer codes, and this class has no mapping from them to
    /// labels.
    /// </summary>
    [JsonProperty("leadPlatform")]
    public int leadPlatform { get; set; }

    [JsonProperty("leadStatus")]
    public int leadStatus { get; set; }

    [JsonProperty("profileName")]
    public string profileName { get; set; }

    [JsonProperty("firstOfferValue")]
    public string firstOfferValue { get; set; }

    [JsonProperty("createdDate")]
    public DateTime createdDate { get; set; }

    [JsonProperty("skills")]
    public string skills { get; set; }

    [JsonProperty("skillNames")]
    public string skillNames { get; set; }

    /// <summary>
    /// The four stage fields are independent integers, and nothing here ties them to each other or
    /// to leadStatus.
    /// </summary>
    [JsonProperty("saleStage")]
    public int saleStage { get; set; }

    [JsonProperty("techStage")]
    public int techStage { get; set; }

    [JsonProperty("callStage")]
    public int callStage { get; set; }

    [JsonProperty("finalStage")]
    public int finalStage { get; set; }

    [JsonProperty("assignedToNames")]
    public string assignedToNames { get; set; }

    [JsonProperty("canDeleteLead")]
    public bool canDeleteLead { get; set; }

    /// <summary>
    /// JsonIgnore excludes IsStatusDropdownOpen and LeadStatusColor from serialization and
    /// deserialization alike. On every deserialized row they therefore start as false and null.
    /// </summary>
    [JsonIgnore]
    public bool IsStatusDropdownOpen { get; set; } = false;

    [JsonIgnore]
    public string LeadStatusColor { get; set; }
}

/// <summary>
/// totalCount and totalFilteredCount are separate fields, so neither is derived from the grid rows.
/// </summary>
public class LeadResponseModel
{
    [JsonProperty("totalCount")]
    public int totalCount { get; set; }

    [JsonProperty("totalFilteredCount")]
    public int totalFilteredCount { get; set; }

    [JsonProperty("results")]
    public ResultsLeadTracker results { get; set; }    
}

public class ResultsLeadTracker
{
    [JsonProperty("leadDataGet")]
    public LeadDataGet leadDataGet { get; set; }

    [JsonProperty("leadDataGetCount")]
    public LeadDataGetCount leadDataGetCount { get; set; }
}

/// <summary>
/// The status and platform breakdowns are single objects, while the sales-person and tech-lead
/// breakdowns are lists with one entry per person.
/// </summary>
public class LeadDataGetCount
{
    [JsonProperty("leadByStatus")]
    public LeadByStatus leadByStatus { get; set; }

    [JsonProperty("leadByPlatform")]
    public LeadByPlatform leadByPlatform { get; set; }

    [JsonProperty("leadBySalesPerson")]
    public List<LeadBySalesPerson> leadBySalesPerson { get; set; }

    [JsonProperty("leadByTechLeads")]
    public List<LeadByTechLead> leadByTechLeads { get; set; }
}

public class LeadDataGet
{
    [JsonProperty("totalLeadCount")]
    public TotalLeadCount totalLeadCount { get; set; }

    [JsonProperty("leadMainGridModel")]
    public List<LeadMainGridModel> leadMainGridModel { get; set; }
}

/// <summary>
/// Holds stage totals for the grid, which are not computed from the leadMainGridModel rows.
/// </summary>
public class TotalLeadCount
{
    [JsonProperty("salesStageCount")]
    public int salesStageCount { get; set; }

    [JsonProperty("techStageCount")]
    public int techStageCount { get; set; }

    [JsonProperty("interviewStageCount")]
    public int interviewStageCount { get; set; }

    [JsonProperty("finalStageCount")]
    public int finalStageCount { get; set; }

    [JsonProperty("wonStatusCount")]
    public int wonStatusCount { get; set; }
}
