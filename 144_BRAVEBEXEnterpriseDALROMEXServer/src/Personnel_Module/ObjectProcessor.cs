/*
 * Builds and saves a user-defined field definition (UdfFieldDef) from a name, description and
 * field type. Initialize creates a fresh definition on the server connection, resets the
 * uniqueness, mandatory, default-text and spaces settings, and then calls Saving. Saving copies
 * the name and description, sets uniqueness and mandatory scope, casts the type, fills
 * type-specific defaults and limits from the private fields, and encodes translatable labels.
 * Persist sends the definition and records the outcome in Result, but only when Saving passes its
 * range checks. Fields that Initialize does not reset keep their values between calls on the same
 * instance.
 */
using System;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using LanneDex.CrossFire.Common;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Security;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Objects;

using CrossFireUtility = LanneDex.CrossFire.Common.Misc.Utility;
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Personnel_Module
{
    public class ObjectProcessor
    {
        #region Public Enum        
        /// <summary>
        /// Saving casts this enum to UdfFieldType by number: Character is 1 and each following
        /// member counts up to Identity at 10. Reordering the members or changing the start value
        /// changes the UdfFieldType each one maps to.
        /// </summary>
        public enum _type
        {
            Character=1,
            Integer,
            Logical,
            DateTime,
            Date,
            Time,
            Enumerated,
            MultiLine,
            Decimal,
            Identity
        };
        #endregion

        #region Private Variables
        /// <summary>
        /// Recreated by every Initialize call; Saving, the Save helpers and Persist all work on
        /// this one instance.
        /// </summary>
        private UdfFieldDef _fieldDef;

        private string name = String.Empty, desc = String.Empty;
        private _type _selectedType = _type.Character;
        private bool _isUnique;
        private bool _isUniqueInSystem;
        private bool _isMandatory;
        private bool _isMandatoryInSystem;
        private string _defaultCharValue = String.Empty;
        private bool _supportSpaces;
        private int _numbersToRightOfDecimal;
        private decimal _decimalMinValue;
        private decimal _decimalMaxValue;
        private decimal _decimalDefaultValue;
        private int _intMinValue;
        /// <summary>
        /// The default Integer range is 0 up to Int32.MaxValue, so Saving writes MinValue "0" and
        /// MaxValue "2147483647" unless these fields change.
        /// </summary>
        private int _intMaxValue = Int32.MaxValue;
        private int _intDefaultValue;
        private bool _defaultCheck;
        private int _multiLineMaxText;
        private string _multiLineText = String.Empty;
        private bool _timeNow;
        private DateTime _timeTime = DateTime.Now;
        private bool _dateNow, _dateTimeNow;
        /// <summary>
        /// The Save helpers store any date input equal to PlatformValues.MicrosoftMinDate as an
        /// empty string instead of formatting it.
        /// </summary>
        private DateTime _dateTime = DateTime.MinValue, _dateMinDate = DateTime.MinValue;
        private DateTime _dateMaxDate = DateTime.MinValue, _dateTimeTime = DateTime.MinValue;
        private DateTime _dateTimeMinDateTime = DateTime.MinValue, _dateTimeMaxDateTime = DateTime.MinValue;

        /// <summary>
        /// False when the definition fails its checks and is not saved. Otherwise set only when the
        /// server returns a result; it stays unchanged when PersistObject returns null.
        /// </summary>
        public bool Result { get; set; }
        #endregion

        #region Constructors
        public ObjectProcessor()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Each call starts from a new UdfFieldDef but resets only the flags and default text
        /// below; the range, default and date fields keep any values from earlier use of the same
        /// instance.
        /// </summary>
        public void Initialize(string fieldName, string fieldDesc, _type fieldType)
        {
            _fieldDef = (ClientServerConnection.Instance.CreateObject(typeof(UdfFieldDef))) as UdfFieldDef;

            _selectedType = fieldType;
            name = fieldName;
            desc = fieldDesc;
            _isUnique = false;
            _isUniqueInSystem = false;
            _isMandatory = false;
            _isMandatoryInSystem = false;
            _defaultCharValue = String.Empty;
            _supportSpaces = true;

           // Saving must come first so that the persisted object carries the name, type, limits
           // and labels. Persist is skipped when Saving returns early from a failed range check.
           if (Saving())
           {
               Persist();
           }
           else
           {
               // A failed check marks the result false without contacting the server.
               Result = false;
           }
            
        }
        #endregion

        #region Private Methods
        private void Persist()
        {
            ServerResult saveResult = ClientServerConnection.Instance.PersistObject(_fieldDef);

            // A non-null result with no Fault is the only case that sets Result true.
            if (saveResult != null)
            {
                if (saveResult.Fault != null)
                {
                    Result = false;
                }
                else
                {
                    Result = true;
                }
            }
        }

        private bool Saving()
        {
            
            //Validations
            _fieldDef.Name = name;
            _fieldDef.Description = desc;

            SaveUniquenessMandatory();

            // set Definition field property
            _fieldDef.FieldType = (UdfFieldType)_selectedType;

            // Each early return below leaves the rest of the definition unset, including the
            // translated labels, and the object is then not persisted.
            switch (this._fieldDef.FieldType)
            {
                case UdfFieldType.Character:
                    {
                        string minLength = string.Empty;
                        // Character fields always get the length range 0 to 50. A non-empty
                        // default longer than 50 characters, for example one of 51, fails the
                        // check and stops the save.
                        _fieldDef.DefaultValue = _defaultCharValue;
                        _fieldDef.MinLength = 0;
                        _fieldDef.MaxLength = 50;

                        if (!string.IsNullOrEmpty(this._fieldDef.DefaultValue))
                        {
                            if ((this._fieldDef.DefaultValue.Length > this._fieldDef.MaxLength) || (this._fieldDef.DefaultValue.Length < this._fieldDef.MinLength))
                            {
                                return false;
                            }
                        }

                        //Process the display mask ...doing it here so that it is completed prior to saving!


                        string xmlMisc = _fieldDef.XmlUIMiscellaneous;
                        string displayMask = string.Empty;
                        string maskXmlNode = SecurityElement.Escape(@"");

                        if (!this._fieldDef.PerformIEAttackCheck(maskXmlNode) && CrossFireUtility.IsExpectedData(_fieldDef.DisplayMask))
                        {
                            displayMask = this._fieldDef.DisplayMask;
                        } 

                        // AllowSpaces is stored as the text "1" when spaces are supported and "0"
                        // otherwise. It is written with BlankDefaultValue into the misc XML, which
                        // is then assigned back so the change reaches the definition.
                        string strSupportSpaces = "0";

                        if (_supportSpaces)
                            strSupportSpaces = "1";

                        UdfFieldDef.UpdateFieldInXml(ref xmlMisc, UdfFieldDef.XmlUdfRoot, "AllowSpaces", strSupportSpaces);
                        UdfFieldDef.UpdateFieldInXml(ref xmlMisc, UdfFieldDef.XmlUdfRoot, "BlankDefaultValue", minLength);

                        this._fieldDef.XmlUIMiscellaneous = xmlMisc;

                        if (!string.IsNullOrEmpty(this._fieldDef.DisplayMask))
                        {
                            // A leading marker may be the escaped or the raw form of < or >.
                            string lt = SecurityElement.Escape(@"<");
                            string gt = SecurityElement.Escape(@">");
                            // take extra 4 characters from the field display mask max length for (><BLANK><) <=.20 characters will be added to front
                            if (this._fieldDef.DisplayMask.StartsWith(lt)
                                || this._fieldDef.DisplayMask.StartsWith(gt)
                                || this._fieldDef.DisplayMask.StartsWith(@"<")
                                || this._fieldDef.DisplayMask.StartsWith(@">"))
                            {
                                // A mask that starts with one of these markers may be 4 characters
                                // longer than MaxLength, so up to 54 with the Character limit of
                                // 50. Any other mask is limited to 50, and a longer one stops the
                                // save.
                                if ((this._fieldDef.DisplayMask.Length > this._fieldDef.MaxLength + 4) || (this._fieldDef.DisplayMask.Length < this._fieldDef.MinLength))
                                {
                                    return false;
                                }
                            }
                            else if ((this._fieldDef.DisplayMask.Length > this._fieldDef.MaxLength) || (this._fieldDef.DisplayMask.Length < this._fieldDef.MinLength))
                            {
                                return false;
                            }
                        }

                    }
                    break;
                case UdfFieldType.Decimal:
                    {

                        // en-us formatting puts a period as the decimal separator in the stored
                        // strings, whatever the server's culture.
                        System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-us");
                        int decimalsAllowed = this._numbersToRightOfDecimal;
                        decimal udfMaxDecimalValue = this._fieldDef.GetMaxDecimalValue(decimalsAllowed);

                        // Min, max and default are rounded to the allowed decimal places before
                        // storing. Math.Round with no mode rounds halves to even, so with 2 places
                        // 1.005 becomes 1.00 and 1.015 becomes 1.02.
                        decimal RoundedMinValue = Math.Round(this._decimalMinValue, decimalsAllowed);
                        decimal RoundedMaxValue = Math.Round(this._decimalMaxValue, decimalsAllowed);
                        decimal RoundedDefaultValue = Math.Round(this._decimalDefaultValue, decimalsAllowed);

                        // These strings are assigned before the checks below, so a failed check
                        // leaves them set on the unsaved object.
                        _fieldDef.MinValue = RoundedMinValue.ToString("G", cultureInfo);
                        _fieldDef.MaxValue = RoundedMaxValue.ToString("G", cultureInfo);
                        _fieldDef.DefaultValue = RoundedDefaultValue.ToString("G", cultureInfo);
                        // FieldDetails records the decimal places. In the checks that follow, the
                        // rounded max must not exceed GetMaxDecimalValue for this precision and
                        // must be strictly above the rounded min. For example, with 2 places a min
                        // of 1.001 and a max of 1.004 both round to 1.00, so the save stops.
                        _fieldDef.FieldDetails = _numbersToRightOfDecimal;

                        //verify that min value and max value are correct for this precision
                        if (RoundedMaxValue > udfMaxDecimalValue)
                        {
                            return false;
                        }

                        if (RoundedMaxValue <= RoundedMinValue)
                        {
                            return false;
                        }
                    }
                    break;
                case UdfFieldType.Integer:
                    {
                        int iMinValue = _intMinValue;
                        int iMaxValue = _intMaxValue;
                        int iDefaultValue = _intDefaultValue;

                        // Values are stored as plain ToString text. Equal min and max, such as 5
                        // and 5, fail the check below because the max must be strictly greater.
                        _fieldDef.MinValue = iMinValue.ToString();
                        _fieldDef.MaxValue = iMaxValue.ToString();
                        _fieldDef.DefaultValue = iDefaultValue.ToString();

                        //verify that min value and max value are correct
                        if (iMinValue >= iMaxValue)
                        {
                            return false;
                        }
                    }
                    break;
                case UdfFieldType.Logical:
                    // Logical defaults are stored as "1" when checked and "0" otherwise.
                    _fieldDef.DefaultValue = "0";
                    if (_defaultCheck)
                    {
                        _fieldDef.DefaultValue = "1";
                    }
                    break;
                case UdfFieldType.MultiLine:
                    // MultiLine takes its max length and default text from the private fields,
                    // with no range checks.
                    _fieldDef.MaxLength = _multiLineMaxText;
                    _fieldDef.DefaultValue = _multiLineText;
                    break;
                case UdfFieldType.Date:
                    SaveDates();
                    break;
                case UdfFieldType.DateTime:
                    SaveDateTimes();
                    break;
                case UdfFieldType.Time:
                    SaveTimes();
                    break;
                // Enumerated, Identity and any other value get no type-specific settings here.
                default:
                    break;
            }

            // The label name is copied from the definition's name before encoding, so the encoded
            // XML carries it.
            _fieldDef.TransLateableLabels.Name = _fieldDef.Name;

            _fieldDef.XmlEncodedLabels = TranslateableLabel.XmlEncode(_fieldDef.TransLateableLabels);

            // Enum values in the definition's container also get their labels encoded, except
            // those marked for deletion; other object types in the container are skipped.
            foreach (IDataServiceObject dsObj in _fieldDef.Container)
            {
                var udfEnumValue = dsObj as UdfEnumValue;

                if (udfEnumValue != null && !udfEnumValue.MarkForDeletion)
                {
                    udfEnumValue.XmlEncodedLabels = TranslateableLabel.XmlEncode(udfEnumValue.TransLateableLabels);
                }
            }

            return true;
        }

        private void SaveTimes()
        {
            DateTime dateInput;

            var cultureInfo = new System.Globalization.CultureInfo("en-US");

            // With _timeNow set, the default is the UDF_NOW marker instead of a formatted time.
            // Time fields carry no range, so MinValue and MaxValue are always cleared.
            if (_timeNow)
            {
                _fieldDef.DefaultValue = UdfFieldDef.UDF_NOW;
            }
            else
            {
                dateInput = _timeTime;

                _fieldDef.DefaultValue = dateInput == PlatformValues.MicrosoftMinDate
                                            ? ""
                                            : dateInput.ToString(UdfFieldDef.UDF_TIME_FORMAT, cultureInfo);
            }

            _fieldDef.MinValue = "";
            _fieldDef.MaxValue = "";
        }

        private void SaveDates()
        {
            DateTime dateInput;

            var cultureInfo = new System.Globalization.CultureInfo("en-US");

            // Dates are formatted as given, unlike SaveDateTimes, which converts each value to UTC
            // first. The default, min and max each become empty when equal to MicrosoftMinDate.
            var dateFormat = UdfFieldDef.UDF_DATE_FORMAT;

            if (_dateNow)
            {
                _fieldDef.DefaultValue = UdfFieldDef.UDF_NOW;
            }
            else
            {
                dateInput = _dateTime;

                _fieldDef.DefaultValue = dateInput == PlatformValues.MicrosoftMinDate ? "" : dateInput.ToString(dateFormat, cultureInfo);
            }

            dateInput = _dateMinDate;
            _fieldDef.MinValue = dateInput == PlatformValues.MicrosoftMinDate ? "" : dateInput.ToString(dateFormat, cultureInfo);


            dateInput = _dateMaxDate;

            _fieldDef.MaxValue = dateInput == PlatformValues.MicrosoftMinDate ? "" : dateInput.ToString(dateFormat, cultureInfo);
        }

        private void SaveDateTimes()
        {
            DateTime dateInput;

            var cultureInfo = new System.Globalization.CultureInfo("en-US");

            var dateTimeFormat = UdfFieldDef.UDF_DATE_TIME_FORMAT;

            if (_dateTimeNow)
            {
                _fieldDef.DefaultValue = UdfFieldDef.UDF_NOW;
            }
            else
            {
                dateInput = _dateTimeTime;

                // ToUniversalTime treats Local and Unspecified values as server local time and
                // shifts them to UTC before formatting, so the stored text is in UTC.
                _fieldDef.DefaultValue = dateInput == PlatformValues.MicrosoftMinDate
                                            ? ""
                                            : dateInput.ToUniversalTime().ToString(dateTimeFormat, cultureInfo);
            }

            dateInput = _dateTimeMinDateTime;
            _fieldDef.MinValue = dateInput == PlatformValues.MicrosoftMinDate ? "" : dateInput.ToUniversalTime().ToString(dateTimeFormat, cultureInfo);

            dateInput = _dateTimeMaxDateTime;

            _fieldDef.MaxValue = dateInput == PlatformValues.MicrosoftMinDate ? "" : dateInput.ToUniversalTime().ToString(dateTimeFormat, cultureInfo);
        }

        private void SaveUniquenessMandatory()
        {
            var isPartitionedSystem = CrossFireUtility.IsPartitionedSystem();

            // Per-partition scope is used only on a partitioned system. _isUnique takes priority
            // over _isUniqueInSystem, which always gives per-system scope. If neither flag is set,
            // Uniqueness keeps the value the new definition came with.
            if (_isUnique)
            {
                if (!isPartitionedSystem)
                {
                    _fieldDef.Uniqueness = UdfUniqueness.PerSystem;
                }
                else
                {
                    _fieldDef.Uniqueness = UdfUniqueness.PerPartition;
                }
            }
            else if (_isUniqueInSystem)
            {
                _fieldDef.Uniqueness = UdfUniqueness.PerSystem;
            }

            // Mandatory is reset to None first and then raised by the same rule as uniqueness.
            // _isMandatory gives per-partition scope on a partitioned system and per-system scope
            // otherwise, while _isMandatoryInSystem alone gives per-system scope.
            _fieldDef.Mandatory = UdfMandatory.None;

            if (_isMandatory)
            {
                if (!isPartitionedSystem)
                {
                    _fieldDef.Mandatory = UdfMandatory.PerSystem;
                }
                else
                {
                    _fieldDef.Mandatory = UdfMandatory.PerPartition;
                }
            }
            else if (_isMandatoryInSystem)
            {
                _fieldDef.Mandatory = UdfMandatory.PerSystem;
            }
        }

        #endregion
    }
}
