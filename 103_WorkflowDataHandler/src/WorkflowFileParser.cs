/*
 * Reads a workflow settings file of key=value lines and turns the entries it recognises into the
 * properties of WorkflowFileParserBase. Parse runs the steps in a fixed order: lowercased file
 * lines go into _settings, comm-type handling runs, each known key is converted and then removed,
 * and anything still left in _settings is reported as an error. _settings is the state these steps
 * share, and a key counts as handled only once it has been removed. File access failures surface
 * as WorkflowFileParserException, while malformed content raises ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CommLayerInterface;
using Languages;

namespace WorkflowDataHandler
{
    public partial class WorkflowFileParser : WorkflowFileParserBase
    {
        /// <summary>
        /// Lines are lowercased before they are stored, so these key constants must stay lowercase
        /// or they will never match a file entry.
        /// </summary>
        private const string VERIFY = "daliverify";
        private const string IDENTIFY_ALWAYS = "daliidentifyalways";
        private const string MULTIPLE_DEVICE_CONFIGURING = "dalimultidevice";
        private const string COMMISSION_ALL = "dalicommissionall";
        private const string CHECK_DEVICE_MODEL = "checkdevicemodel";
        private const string DALI_FACTORY_NEW = "dalifactorynew";
        private const string ECO_FACTORYLINK_OUTPUT_LOCATION = "ecofactorylinkoutputlocation";
        private const string CHECK_DEVICE_PRESENT = "dalicheckdevicepresent";
        /// <summary>
        /// These are the only accepted boolean spellings. Because lines are lowercased first,
        /// "True" or "FALSE" in the file also match.
        /// </summary>
        private const string TRUE = "true";
        private const string FALSE = "false";
        private const string NAME_ONLY = "nameonly";
        private const string VERSION = "fileversion";
        private const char LINE_DIVIDER = '=';
        private const char COMMENT = '#';

        /// <summary>
        /// Holds the key/value pairs of the current file. Each step that understands a key removes
        /// it, so whatever remains at the end is unrecognised.
        /// </summary>
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();

        /// <summary>
        /// A null or empty path returns at once and leaves the defaults set by the base class
        /// untouched.
        /// </summary>
        protected override void Parse(string fileLocation, CommType commType)
        {
            if (string.IsNullOrEmpty(fileLocation))
                return;

            ParseWorkflowFile(fileLocation);

            ParseCommTypeDefaults(commType);

            TranslateLegacyParameters();

            // This check must run last, because it treats every key that the earlier steps did not
            // remove as unknown.
            ThrowErrorIfUnrecognisedParameterExists(fileLocation);
        }

        private void TranslateLegacyParameters()
        {
            // The file version is accepted, but its value is discarded.
            if (_settings.ContainsKey(VERSION))
                _settings.Remove(VERSION);

            if (_settings.ContainsKey(VERIFY))
            {
                WriteAndVerify = ParseBoolean(VERIFY);
                _settings.Remove(VERIFY);
            }
            if (_settings.ContainsKey(IDENTIFY_ALWAYS))
            {
                IdentifyAlways = ParseBoolean(IDENTIFY_ALWAYS);
                _settings.Remove(IDENTIFY_ALWAYS);
            }
            if (_settings.ContainsKey(MULTIPLE_DEVICE_CONFIGURING))
            {
                MultipleDeviceConfiguring = ParseBoolean(MULTIPLE_DEVICE_CONFIGURING);
                _settings.Remove(MULTIPLE_DEVICE_CONFIGURING);
            }
            if (_settings.ContainsKey(COMMISSION_ALL))
            {
                CommissionAll = ParseBoolean(COMMISSION_ALL);
                _settings.Remove(COMMISSION_ALL);
            }
            if (_settings.ContainsKey(CHECK_DEVICE_MODEL))
            {
                // This is a three-way setting: "nameonly", "true" and "false" each leave exactly
                // one of the three check flags true, and any other value throws. For example,
                // checkdevicemodel=false gives CheckDeviceModel false and NoCheckDeviceNameAnd12NC
                // true.
                var checkDeviceModelValue = _settings[CHECK_DEVICE_MODEL];
                if (checkDeviceModelValue == NAME_ONLY)
                {
                    CheckDeviceModel = false;
                    CheckDeviceNameOnly = true;
                    NoCheckDeviceNameAnd12NC = false;
                }
                else if (checkDeviceModelValue == TRUE)
                {
                    CheckDeviceModel = true;
                    CheckDeviceNameOnly = false;
                    NoCheckDeviceNameAnd12NC = false;
                }
                else if (checkDeviceModelValue == FALSE)
                {
                    CheckDeviceModel = false;
                    CheckDeviceNameOnly = false;
                    NoCheckDeviceNameAnd12NC = true;
                }
                else
                    throw new ArgumentException(string.Format(Languages.Resources.WorkflowStrings.WorkflowFileParser_InvalidArguments, CHECK_DEVICE_MODEL, CHECK_DEVICE_MODEL + LINE_DIVIDER + checkDeviceModelValue, checkDeviceModelValue, string.Empty));
                _settings.Remove(CHECK_DEVICE_MODEL);
            }
            if (_settings.ContainsKey(DALI_FACTORY_NEW))
            {
                DaliFactoryNew = ParseBoolean(DALI_FACTORY_NEW);
                _settings.Remove(DALI_FACTORY_NEW);
            }
            if (_settings.ContainsKey(ECO_FACTORYLINK_OUTPUT_LOCATION))
            {
                // The presence of this key alone enables the link. Its value, already lowercased
                // by OrganiseIntoSettings, becomes the output location.
                EcoFactoryLinkEnabled = true;
                EcoFactoryLinkOutputLocation = _settings[ECO_FACTORYLINK_OUTPUT_LOCATION];
                _settings.Remove(ECO_FACTORYLINK_OUTPUT_LOCATION);
            }
            if (_settings.ContainsKey(CHECK_DEVICE_PRESENT))
            {
                CheckDevicePresent = ParseBoolean(CHECK_DEVICE_PRESENT);
                _settings.Remove(CHECK_DEVICE_PRESENT);
            }
        }

        private void ThrowErrorIfUnrecognisedParameterExists(string fileLocation)
        {
            // Builds one "key:value" line per leftover setting, so a single error names all of
            // them, for example "foo:bar".
            if (_settings.Count > 0)
            {
                var stringBuilder = new StringBuilder(string.Empty);
                foreach (var setting in _settings)
                    stringBuilder.Append(string.Format("{0}:{1}{2}", setting.Key, setting.Value, Environment.NewLine));
                throw new ArgumentException(string.Format(Languages.Resources.WorkflowStrings.WorkflowFileParser_TooManyFieldsInFile, stringBuilder, fileLocation));
            }
        }

        /// <summary>
        /// Accepts only an exact "true" or "false"; values such as "1" or "yes" throw
        /// ArgumentException. Every caller checks ContainsKey first, so the indexer lookup finds
        /// the key.
        /// </summary>
        private bool ParseBoolean(string key)
        {
            var boolean = _settings[key];
            if (boolean == TRUE)
                return true;
            if (boolean == FALSE)
                return false;
            throw new ArgumentException(string.Format(Languages.Resources.WorkflowStrings.WorkflowFileParser_InvalidArguments, key, key + LINE_DIVIDER + boolean, boolean, string.Empty));
        }

        /// <summary>
        /// This overloads the base class's public two-argument ParseWorkflowFile and only fills
        /// _settings line by line.
        /// </summary>
        private void ParseWorkflowFile(string fileLocation)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fileLocation);
                string line;
                while ((line = sr.ReadLine()) != null)
                    OrganiseIntoSettings(line, fileLocation);
            }
            catch (FileNotFoundException e)
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // they are caught first to get their own messages. An ArgumentException from a bad
                // line is not caught here and passes through unchanged.
                throw new WorkflowFileParserException(string.Format(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.WorkflowFileParser_WorkflowFileNotFound), fileLocation), e);
            }
            catch (DirectoryNotFoundException e)
            {
                throw new WorkflowFileParserException(string.Format(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.WorkflowFileParser_WorkflowFilePathNotFound), fileLocation), e);
            }
            catch (IOException e)
            {
                throw new WorkflowFileParserException(string.Format(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.WorkflowCore_WorkflowFileCouldNotBeParsed), fileLocation), e);
            }
            finally
            {
                // Closes the reader after success and after any exception, including one raised
                // while organising a line.
                if (sr != null)
                    sr.Close();
            }
        }

        private void OrganiseIntoSettings(string line, string fileLocation)
        {
            // Lowercasing with the invariant culture makes keys and values culture-independent.
            // For example, "DaliVerify = TRUE" becomes "daliverify = true".
            var fixedLine = line.ToLower(CultureInfo.InvariantCulture);

            // Only leading spaces are removed before the empty-line and '#' checks; other leading
            // whitespace stays in place.
            fixedLine = fixedLine.TrimStart(' ');

            if (string.IsNullOrEmpty(fixedLine))
                return;
            if (fixedLine[0] == COMMENT)
                return;

            // Exactly one '=' is allowed: "a=b=c" splits into three parts and a line without '='
            // into one, and both are rejected.
            var splitLine = fixedLine.Split(LINE_DIVIDER);

            if (splitLine.Length != 2)
                throw new ArgumentException(string.Format(Languages.Resources.WorkflowStrings.WorkflowFileParser_InvalidLineInFile, fixedLine, fileLocation));

            // Spaces around the key and value are trimmed, so "key = value" is valid, while an
            // empty side such as "key=" throws.
            var key = splitLine[0].Trim();
            var value = splitLine[1].Trim();

            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
                throw new ArgumentException(string.Format(Languages.Resources.WorkflowStrings.WorkflowFileParser_InvalidParameterInFile, fixedLine, fileLocation));

            // Dictionary.Add throws ArgumentException if the same key appears twice in the file.
            _settings.Add(key, value);
        }
    }

    /// <summary>
    /// Wraps file access failures and keeps the original I/O exception as InnerException.
    /// </summary>
    public class WorkflowFileParserException : Exception
    {
        public WorkflowFileParserException(string message, Exception innerException) : base(message, innerException) { }
    }
}
