// Stand-in for LanneDex NextGen security objects (LanneDex.NextGen.Common.SecurityObjects) first needed by the
// Jalvaro elevator parts: personnel, credentials, clearances and their links, card formats. Property-bag objects
// of the in-memory data service; members are the ones our parts read or write.
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.NextGen.Common.SecurityObjects
{
    /// <summary>A cardholder.</summary>
    [DataContract]
    [Serializable]
    public class Personnel : DataServiceObject, LanneDex.NextGen.Common.SecurityObjectDefinitions.IPersonnel
    {
        public virtual string FirstName { get { return this["FirstName"] as string; } set { this["FirstName"] = value; } }
        public virtual string LastName { get { return this["LastName"] as string; } set { this["LastName"] = value; } }
        /// <summary>The personnel PIN as stored (kept as its number here), and decoded.</summary>
        public virtual int PIN { get { object v = this["PIN"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["PIN"] = value; } }
        public virtual int DecodedPIN { get { return PIN; } }
        public virtual bool Disabled { get { object v = this["Disabled"]; return v != null && Convert.ToBoolean(v); } set { this["Disabled"] = value; } }
        public virtual int PersonnelTypeID { get { object v = this["PersonnelTypeID"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["PersonnelTypeID"] = value; } }
        public virtual DateTime LastModifiedTime { get { object v = this["LastModifiedTime"]; return v == null ? DateTime.MinValue : Convert.ToDateTime(v, System.Globalization.CultureInfo.InvariantCulture); } set { this["LastModifiedTime"] = value; } }
        // members the BelreRen driver (064) caches
        public virtual bool Noticed { get { object v = this["Noticed"]; return v != null && Convert.ToBoolean(v); } set { this["Noticed"] = value; } }
        public virtual bool AlternateShunt { get { object v = this["AlternateShunt"]; return v != null && Convert.ToBoolean(v); } set { this["AlternateShunt"] = value; } }
    }

    /// <summary>A card (credential) of a cardholder.</summary>
    [DataContract]
    [Serializable]
    public class Credential : DataServiceObject, LanneDex.NextGen.Common.SecurityObjectDefinitions.ICredential
    {
        public virtual long AgencyCode { get { object v = this["AgencyCode"]; return v == null ? 0 : Convert.ToInt64(v); } set { this["AgencyCode"] = value; } }
        public virtual long FacilityCode { get { object v = this["FacilityCode"]; return v == null ? 0 : Convert.ToInt64(v); } set { this["FacilityCode"] = value; } }
        public virtual long IssueCode { get { object v = this["IssueCode"]; return v == null ? 0 : Convert.ToInt64(v); } set { this["IssueCode"] = value; } }
        public virtual int PersonnelID { get { object v = this["PersonnelID"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["PersonnelID"] = value; } }
        public virtual long CardNumber { get { object v = this["CardNumber"]; return v == null ? 0 : Convert.ToInt64(v); } set { this["CardNumber"] = value; } }
        public virtual DateTime ActivationDateTime { get { object v = this["ActivationDateTime"]; return v == null ? DateTime.MinValue : Convert.ToDateTime(v, System.Globalization.CultureInfo.InvariantCulture); } set { this["ActivationDateTime"] = value; } }
        public virtual DateTime ExpirationDateTime { get { object v = this["ExpirationDateTime"]; return v == null ? DateTime.MinValue : Convert.ToDateTime(v, System.Globalization.CultureInfo.InvariantCulture); } set { this["ExpirationDateTime"] = value; } }
        public virtual bool Stolen { get { object v = this["Stolen"]; return v != null && Convert.ToBoolean(v); } set { this["Stolen"] = value; } }
        public virtual bool Lost { get { object v = this["Lost"]; return v != null && Convert.ToBoolean(v); } set { this["Lost"] = value; } }
        public virtual bool Disabled { get { object v = this["Disabled"]; return v != null && Convert.ToBoolean(v); } set { this["Disabled"] = value; } }
        public virtual bool DisabledByInactivity { get { object v = this["DisabledByInactivity"]; return v != null && Convert.ToBoolean(v); } set { this["DisabledByInactivity"] = value; } }
        public virtual bool IsExp { get { object v = this["IsExp"]; return v != null && Convert.ToBoolean(v); } set { this["IsExp"] = value; } }
        // members the BelreRen driver (064) caches with each credential
        public virtual LanneDex.NextGen.Common.SecurityObjectDefinitions.PersonnelAccessTypes AccessType { get { object v = this["AccessType"]; return v == null ? 0 : (LanneDex.NextGen.Common.SecurityObjectDefinitions.PersonnelAccessTypes)v; } set { this["AccessType"] = value; } }
        public virtual int CHUIDFormatID { get { object v = this["CHUIDFormatID"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["CHUIDFormatID"] = value; } }
        public virtual string CHUID { get { return this["CHUID"] as string; } set { this["CHUID"] = value; } }
        /// <summary>The credential PIN (kept as its number here; a PIN changed is a change of "PIN", as 064 reads it), and decoded.</summary>
        public virtual int PIN { get { object v = this["PIN"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["PIN"] = value; } }
        public virtual int DecodedPIN { get { object v = this["PIN"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["PIN"] = value; } }
        public virtual bool Active { get { object v = this["Active"]; return v != null && Convert.ToBoolean(v); } set { this["Active"] = value; } }
        public virtual DateTime LastModifiedTime { get { object v = this["LastModifiedTime"]; return v == null ? DateTime.MinValue : Convert.ToDateTime(v, System.Globalization.CultureInfo.InvariantCulture); } set { this["LastModifiedTime"] = value; } }
        /// <summary>The cardholder (loaded from PersonnelID).</summary>
        public virtual object Personnel { get { return LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(Personnel), "ObjectID = ?", PersonnelID); } }
    }

    /// <summary>A clearance (access right).</summary>
    [DataContract]
    [Serializable]
    public class Clearance : DataServiceObject { }

    /// <summary>Links a cardholder to a clearance: the pair the drivers read as its base (063, 064 and 117 register for
    /// PersonnelClearancePairBase and cast to it).</summary>
    [DataContract]
    [Serializable]
    public class PersonnelClearancePair : PersonnelClearancePairBase
    {
        public virtual string ClearanceName { get { object v = this["ClearanceName"]; return v == null ? null : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture); } set { this["ClearanceName"] = value; } }
        /// <summary>The cardholder (loaded from PersonnelID).</summary>
        public virtual object Personnel { get { return LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(Personnel), "ObjectID = ?", PersonnelID); } }
    }

    /// <summary>A door (reader) of the access-control hardware.</summary>
    [DataContract]
    [Serializable]
    public class iStarDoor : DataServiceObject { }

    /// <summary>The kind of a cardholder.</summary>
    [DataContract]
    [Serializable]
    public class PersonnelType : DataServiceObject { }

    /// <summary>One field of a card format.</summary>
    [DataContract]
    [Serializable]
    public class CardFormatField : DataServiceObject, LanneDex.NextGen.Common.SecurityObjectDefinitions.ICardFormatField
    {
        public virtual int CardFormatID { get { object v = this["CardFormatID"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["CardFormatID"] = value; } }
        public virtual LanneDex.NextGen.Common.SecurityObjectDefinitions.CardFormatFieldType FieldType { get { object v = this["FieldType"]; return v == null ? 0 : (LanneDex.NextGen.Common.SecurityObjectDefinitions.CardFormatFieldType)v; } set { this["FieldType"] = value; } }
        public virtual LanneDex.NextGen.Common.SecurityObjectDefinitions.CredentialFieldId CredentialFieldType { get { object v = this["CredentialFieldType"]; return v == null ? 0 : (LanneDex.NextGen.Common.SecurityObjectDefinitions.CredentialFieldId)v; } set { this["CredentialFieldType"] = value; } }
        public virtual byte[] FieldData { get { return this["FieldData"] as byte[]; } set { this["FieldData"] = value; } }
        public virtual int FieldLength { get { object v = this["FieldLength"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["FieldLength"] = value; } }
        public virtual int StartPosition { get { object v = this["StartPosition"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["StartPosition"] = value; } }
        public virtual int ParityStart { get { object v = this["ParityStart"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["ParityStart"] = value; } }
        /// <summary>Parity bits of the field (named by the OTIS driver, 117).</summary>
        public virtual int ParityLength { get { object v = this["ParityLength"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["ParityLength"] = value; } }
    }

    /// <summary>A card format.</summary>
    [DataContract]
    [Serializable]
    public class CardFormat : DataServiceObject, LanneDex.NextGen.Common.SecurityObjectDefinitions.ICardFormat
    {
        public virtual int Length { get { object v = this["Length"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["Length"] = value; } }
        public virtual LanneDex.NextGen.Common.SecurityObjectDefinitions.ReverseReadType ReversibleRead { get { object v = this["ReversibleRead"]; return v == null ? 0 : (LanneDex.NextGen.Common.SecurityObjectDefinitions.ReverseReadType)v; } set { this["ReversibleRead"] = value; } }
        public virtual LanneDex.NextGen.Common.SecurityObjectDefinitions.ICardFormatField[] CardFormatFields { get { return new LanneDex.NextGen.Common.SecurityObjectDefinitions.ICardFormatField[0]; } }
        /// <summary>CHUID format of the cards of this format (named by the OTIS driver, 117).</summary>
        public virtual int CHUIDFormatID { get { object v = this["CHUIDFormatID"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["CHUIDFormatID"] = value; } }
    }
}

namespace LanneDex.NextGen.Common.SecurityObjectDefinitions
{
    /// <summary>Which credential value a card-format field carries.</summary>
    public enum CredentialFieldId { AgencyCodeBitField = 0, AgencyCode, FacilityCode, IssueCode, CardNumber, CardData, /* members the OTIS driver (117) names */ None, WeigandFacilityCode, Weigand26FacilityCode, Weigand34FacilityCode }

    /// <summary>Kind of a card-format field.</summary>
    public enum CardFormatFieldType { FixedValue = 0, FixedNumber, FacilityCode, IssueCode, ADM, Checksum, Even, Odd, Parity, ParityEven, /* members the OTIS driver (117) names */ Weigand, Weigand26, Weigand34, Custom }

    /// <summary>How a card's bits are read back.</summary>
    public enum ReverseReadType { None = 0, Hex, Binary }

    /// <summary>The values of a card.</summary>
    public interface ICredential
    {
        long AgencyCode { get; }
        long FacilityCode { get; }
        long IssueCode { get; }
        long CardNumber { get; }
    }

    /// <summary>One field of a card format.</summary>
    public interface ICardFormatField
    {
        CardFormatFieldType FieldType { get; }
        CredentialFieldId CredentialFieldType { get; }
        byte[] FieldData { get; }
        int FieldLength { get; }
        int StartPosition { get; }
        int ParityStart { get; }
    }

    /// <summary>A card format: its bit length and fields.</summary>
    public interface ICardFormat
    {
        string Name { get; }
        int Length { get; }
        ReverseReadType ReversibleRead { get; }
        ICardFormatField[] CardFormatFields { get; }
    }
}
