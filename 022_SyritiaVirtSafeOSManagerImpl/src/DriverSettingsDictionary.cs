/*
 * Stores driver settings as string pairs and converts them to and from one text line of entries
 * like -key:value, with values in single or double quotes where needed. LoadFromSettingsString
 * parses that text with a character state machine. ToString, also used by
 * SerializeToSettingsString, writes the same format back, so one dictionary can be copied into
 * another by round trip. DriverAssemblyName and IslandNumber are typed views over the reserved
 * keys asmbly and islandNumber. Changing the assembly name discards every other setting except the
 * island number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syritia.PlcOnlineDriver;
using System.Runtime.Serialization;

namespace Syritia.VirtSafeOSManagerImpl
{
    /// <summary>
    /// <see cref="IDriverSettings"/> implememntation based on a serializable <see cref="T:IDictionary`2"/>
    /// </summary>
    [Serializable]
    public class DriverSettingsDictionary : Dictionary<string, string>, IDriverSettings
    {
        #region Constants

        /// <summary>
        /// StartKey skips whitespace until '-', Key collects letters and digits until ':', and
        /// StartValue uses the first value character to choose quoting. The three Value states then
        /// collect characters until whitespace or the matching quote.
        /// </summary>
        private enum SettingsParserState
        {
            StartKey,
            Key,
            StartValue,
            ValueNoQuotation,
            ValueSingleQuotation,
            ValueDoubleQuotation
        };

        /// <summary>
        /// Each entry begins with a space so entries can simply be concatenated; ToString trims the
        /// space off the first one.
        /// </summary>
        private const string settingFormat = " -{0}:{1}";
        private const string quotatedSettingFormat = " -{0}:'{1}'";
        private const string assemblyNameKey = "asmbly";
        private const string islandNumberKey = "islandNumber";
        private const char entryStartChar = '-';
        private const char entryAssignmentChar = ':';

        #endregion

        #region IDriverSettings Members

        /// <summary>
        /// Reads as an empty string when the asmbly key is absent.
        /// </summary>
        public string DriverAssemblyName
        {
            get
            {
                string result = string.Empty;
                if (ContainsKey(assemblyNameKey))
                {
                    result = base[assemblyNameKey];
                }
                return result;
            }
            set
            {
                // Example: {asmbly=A, islandNumber=3, port=5} set to B becomes {asmbly=B,
                // islandNumber=3}, and setting A on {asmbly=A} changes nothing. A missing
                // islandNumber is written back as "0", since IslandNumber reads 0 then. When
                // asmbly is absent the name is only added and the other settings stay.
                if (ContainsKey(assemblyNameKey))
                {
                    if (base[assemblyNameKey] != value)
                    {
                        //save actual islandNumber.
                        int islandNumber = IslandNumber;

                        //reset all other settings.
                        Clear();
                        base[assemblyNameKey] = value;

                        //set actual island number.
                        base[islandNumberKey] = islandNumber.ToString(CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    base.Add(assemblyNameKey, value);
                }
            }
        }

        /// <summary>
        /// A missing or non-numeric value reads as 0; the setter writes invariant-culture digits so
        /// the text parses back to the same number.
        /// </summary>
        public int IslandNumber
        {
            get
            {
                int islandNumber = 0;
                if (ContainsKey(islandNumberKey))
                {
                    if (!int.TryParse(base[islandNumberKey], out islandNumber))
                    {
                        islandNumber = 0;
                    }
                }
                return islandNumber;
            }
            set
            {
                base[islandNumberKey] = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion

        #region Constructors

        public DriverSettingsDictionary()
            : base()
        {
        }

        public DriverSettingsDictionary(string settings)
            : base()
        {
            LoadFromSettingsString(settings);
        }

        /// <summary>
        /// Needed to deserialize this [Serializable] Dictionary subclass; the base constructor
        /// restores the entries.
        /// </summary>
        protected DriverSettingsDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region IDriverSettings Members
        /// <summary>
        /// Clears first, so the result holds only what the string contains; any format error leaves
        /// the dictionary empty and rethrows. Example: "-asmbly:Drv.dll -islandNumber:2 -name:'My
        /// PLC'" yields asmbly=Drv.dll, islandNumber=2 and name=My PLC. An empty or whitespace-only
        /// string gives an empty dictionary.
        /// </summary>
        public void LoadFromSettingsString(string settings)
        {
            //reset settings
            Clear();

            SettingsParserState state = SettingsParserState.StartKey;
            string key = "";
            string value = "";
            bool settingEnd = false;

            try
            {
                foreach (char character in settings)
                {
                    switch (state)
                    {
                        case SettingsParserState.StartKey:
                            if (character == entryStartChar)
                            {
                                state = SettingsParserState.Key;
                            }
                            else if (!Char.IsWhiteSpace(character))
                            {
                                throw new FormatException("The settings string has an invalid format.");
                            }
                            break;
                        case SettingsParserState.Key:
                            // ':' ends the key only after at least one character, so "-:x" fails
                            // as an invalid key character.
                            if (character == entryAssignmentChar && key.Length >= 1)
                            {
                                state = SettingsParserState.StartValue;
                            }
                            else if (Char.IsLetterOrDigit(character))
                            {
                                key = key + character;
                            }
                            else
                            {
                                throw new FormatException("A setting key contains invalid characters. Only letters and digits are allowed");
                            }
                            break;
                        // A leading quote opens a quoted value, which may hold spaces and the
                        // other kind of quote. There is no escape, so a value cannot contain its
                        // own closing quote. Any other character, whitespace included, starts an
                        // unquoted value.
                        case SettingsParserState.StartValue:
                            if (character == '\'')
                            {
                                state = SettingsParserState.ValueSingleQuotation;
                            }
                            else if (character == '"')
                            {
                                state = SettingsParserState.ValueDoubleQuotation;
                            }
                            else
                            {
                                state = SettingsParserState.ValueNoQuotation;
                                value = value + character;
                            }
                            break;
                        case SettingsParserState.ValueNoQuotation:
                            if (Char.IsWhiteSpace(character))
                            {
                                state = SettingsParserState.StartKey;
                                settingEnd = true;
                            }
                            else
                            {
                                value = value + character;
                            }
                            break;
                        case SettingsParserState.ValueSingleQuotation:
                            // After a closing quote the next character must be whitespace or '-',
                            // because StartKey rejects anything else.
                            if (character == '\'')
                            {
                                state = SettingsParserState.StartKey;
                                settingEnd = true;
                            }
                            else
                            {
                                value = value + character;
                            }
                            break;
                        case SettingsParserState.ValueDoubleQuotation:
                            if (character == '"')
                            {
                                state = SettingsParserState.StartKey;
                                settingEnd = true;
                            }
                            else
                            {
                                value = value + character;
                            }
                            break;
                    }
                    if (settingEnd == true)
                    {
                        // Trim also strips spaces inside quotes at the ends, so '  x  ' loads as
                        // x. A repeated key makes Add throw ArgumentException, which is not a
                        // FormatException and so is not handled below.
                        Add(key.Trim(), value.Trim());
                        key = "";
                        value = "";
                        settingEnd = false;
                    }
                }
                // An unquoted last value ends with the string instead of with whitespace, so it is
                // added here. Ending in Key or StartValue, as with "-a" or "-a:", is a format
                // error; that is why empty values have to be written quoted.
                switch (state)
                {
                    case SettingsParserState.ValueNoQuotation:
                        Add(key.Trim(), value.Trim());
                        break;
                    case SettingsParserState.ValueSingleQuotation:
                    case SettingsParserState.ValueDoubleQuotation:
                        throw new FormatException("A quotated setting value has not been closed.");
                    default:
                        throw new FormatException("The setting string has an invalid format.");
                    case SettingsParserState.StartKey:
                        break;
                }
            }
            catch (FormatException)
            {
                // Removes the entries parsed before the error, so a failed load never leaves a
                // partial set behind.
                Clear();
                throw;
            }
        }

        public string SerializeToSettingsString()
        {
            return ToString();
        }

        public override string ToString()
        {
            string result = "";

            foreach (KeyValuePair<string, string> dictionaryItem in this)
            {
                // Values that are empty or contain whitespace are wrapped in single quotes, since
                // unquoted they would fail to parse or be cut at the space. Example:
                // {asmbly=Drv.dll, name=My PLC} gives "-asmbly:Drv.dll -name:'My PLC'"; entry
                // order follows dictionary enumeration.
                if (dictionaryItem.Value.Length == 0 || dictionaryItem.Value.Any(c => Char.IsWhiteSpace(c)))
                {
                    result = result + String.Format(CultureInfo.InvariantCulture, quotatedSettingFormat, dictionaryItem.Key, dictionaryItem.Value);
                }
                else
                {
                    result = result + String.Format(CultureInfo.InvariantCulture, settingFormat, dictionaryItem.Key, dictionaryItem.Value);
                }
            }

            return result.Trim();
        } 
        #endregion
    }
}
