/*
 * Six read-only procedure wrappers, one each for personnel, users, outputs, zones, virtual zones
 * and partitions. Each one takes no arguments and sets no StoredProcParameters. Its constructor
 * fills ReaderPropertiesMultipleResults with a jagged array that holds a single inner array of
 * column names. Each wrapper overrides the procedure name, and every one returns
 * Itv2IntrusionPanel as its grammar type. Every column list starts with ObjectID, and the wrappers
 * differ only in their column lists and procedure names.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Runtime.Serialization;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects {
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public class Itv2PersonnelDataSp : CFStoredProcedureMultipleResults {

        /// <summary>
        /// There are four columns, in the order listed, and the outer array holds only this one
        /// list.
        /// </summary>
        public Itv2PersonnelDataSp()
            : base() {
            // Build result set
            this.ReaderPropertiesMultipleResults = new string[][]
                    { new string[] { "ObjectID", 
                                     "PIN",                                     
                                     "GUID",
                                     "Name"
                                }
                    };
        }
        #region StoredProcedure Implementations
        public override string StoredProcedureName {
            get {
                // The name has no schema prefix, so SQL Server resolves it through the caller's
                // default schema, unlike the dbo-qualified mapping procedures.
                return "GetItv2Personnels";
            }
        }

        public override Type GrammarType {
            get {
                // The grammar type is the same as in the other five wrappers in this file.
                return typeof(Itv2IntrusionPanel);
            }
        }
        #endregion
    }


    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public class Itv2UserDataSp : CFStoredProcedureMultipleResults {

        /// <summary>
        /// There are thirteen columns: identity and naming fields, DeviceID, PersonnelGuid,
        /// UserPin, UserIndex, and six flag columns whose names start with Is or is. The flag names
        /// are kept exactly as spelled here.
        /// </summary>
        public Itv2UserDataSp()
            : base() {
            // Build result set
            this.ReaderPropertiesMultipleResults = new string[][]
                    { new string[] { "ObjectID", 
                                     "UserPin",
                                     "UserIndex",
                                     "GUID",
                                     "Name", 
                                     "DeviceID", 
                                     "PersonnelGuid",
                                     "IsBellSquack",
                                     "IsDuressCode",
                                     "IsOneTimeUse",
                                     "isRemoteAccess",
                                     "IsSupervisor",
                                     "IsZoneBypass"
                                }
                    };
        }
        #region StoredProcedure Implementations
        public override string StoredProcedureName {
            get {
                // This name is also unqualified, so it resolves through the caller's default
                // schema.
                return "GetItv2Users";
            }
        }

        public override Type GrammarType {
            get {
                return typeof(Itv2IntrusionPanel);
            }
        }
        #endregion
    }

    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public class Itv2OutputDataSp : CFStoredProcedureMultipleResults {

        /// <summary>
        /// There are eight columns, including ITV2OutputType, ActiveStatus and OutputNumber, next
        /// to the shared ObjectID, GUID, Name, DeviceID and Enabled fields.
        /// </summary>
        public Itv2OutputDataSp()
            : base() {
            // Build result set
            this.ReaderPropertiesMultipleResults = new string[][]
                    { new string[] { "ObjectID", 
                                     "Enabled",
                                     "ITV2OutputType",
                                     "ActiveStatus",
                                     "DeviceID",
                                     "GUID",
                                     "OutputNumber",
                                     "Name"
                                }
                    };
        }
        #region StoredProcedure Implementations
        public override string StoredProcedureName {
            get {
                // This name is also unqualified, so it resolves through the caller's default
                // schema.
                return "GetItv2Outputs";
            }
        }

        public override Type GrammarType {
            get {
                return typeof(Itv2IntrusionPanel);
            }
        }
        #endregion
    }

    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public class Itv2ZoneDataSp : CFStoredProcedureMultipleResults {

        /// <summary>
        /// There are nine columns, and the list is identical to the one in Itv2VirtualZoneDataSp. A
        /// change to one list is not carried to the other.
        /// </summary>
        public Itv2ZoneDataSp()
            : base() {
            // Build result set
            this.ReaderPropertiesMultipleResults = new string[][]
                    { new string[] { "ObjectID", 
                                     "Enabled",
                                     "BypassStatus",
                                     "OpenCloseStatus",
                                     "DeviceID",
                                     "GUID",
                                     "ZoneNumber",
                                     "Name",
                                     "ZoneDefinition"
                                }
                    };
        }
        #region StoredProcedure Implementations
        public override string StoredProcedureName {
            get {
                // This name is the only difference from the virtual-zone wrapper below.
                return "GetItv2Zones";
            }
        }

        public override Type GrammarType {
            get {
                return typeof(Itv2IntrusionPanel);
            }
        }
        #endregion
    }

    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public class Itv2VirtualZoneDataSp : CFStoredProcedureMultipleResults {

        /// <summary>
        /// This list is the same nine columns as Itv2ZoneDataSp, so only the procedure name tells
        /// the two wrappers apart.
        /// </summary>
        public Itv2VirtualZoneDataSp()
            : base() {
            // Build result set
            this.ReaderPropertiesMultipleResults = new string[][]
                    { new string[] { "ObjectID", 
                                     "Enabled",
                                     "BypassStatus",
                                     "OpenCloseStatus",
                                     "DeviceID",
                                     "GUID",
                                     "ZoneNumber",
                                     "Name",
                                     "ZoneDefinition"
                                }
                    };
        }
        #region StoredProcedure Implementations
        public override string StoredProcedureName {
            get {
                // This name is also unqualified, so it resolves through the caller's default
                // schema.
                return "GetItv2VirtualZones";
            }
        }

        public override Type GrammarType {
            get {
                return typeof(Itv2IntrusionPanel);
            }
        }
        #endregion
    }

    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public class Itv2PartitionDataSp : CFStoredProcedureMultipleResults {

        /// <summary>
        /// There are ten columns. The partition number is read from GroupNumber, and the four state
        /// columns follow Name.
        /// </summary>
        public Itv2PartitionDataSp()
            : base() {
            // Build result set
            this.ReaderPropertiesMultipleResults = new string[][]
                    { new string[] { "ObjectID", 
                                     "Enabled",
                                     "DeviceID",
                                     "GUID",
                                     "GroupNumber",
                                     "Name",
                                     "ReadyState",
                                     "AlarmInMemoryStatus",
                                     "AlarmState",
                                     "ArmedState"
                                }
                    };
        }
        #region StoredProcedure Implementations
        public override string StoredProcedureName {
            get {
                // This name is also unqualified, so it resolves through the caller's default
                // schema.
                return "GetItv2Partitions";
            }
        }

        public override Type GrammarType {
            get {
                return typeof(Itv2IntrusionPanel);
            }
        }
        #endregion
    }
}
