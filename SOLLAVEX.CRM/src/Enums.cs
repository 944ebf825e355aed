using System.Runtime.Serialization;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// The direction of a call.
    /// </summary>
    [DataContract]
    public enum CallTypes
    {
        [EnumMember] Inbound,
        [EnumMember] Outbound
    }

    /// <summary>
    /// Whether a call was answered.
    /// </summary>
    [DataContract]
    public enum CallStates
    {
        [EnumMember] NotAnswered,
        [EnumMember] Answered
    }

    /// <summary>
    /// The kind of CRM record a contact was found as.
    /// </summary>
    [DataContract]
    public enum ContactTypes
    {
        [EnumMember] Unknown,
        [EnumMember] Contact,
        [EnumMember] Lead,
        [EnumMember] Account,
        [EnumMember] Opportunity,
        [EnumMember] SoleProprietorship
    }

    /// <summary>
    /// When the contact of an inbound call is opened.
    /// </summary>
    public enum ContactDetailsOpenModes
    {
        DontShow,
        OnRing,
        OnAnswer
    }
}
