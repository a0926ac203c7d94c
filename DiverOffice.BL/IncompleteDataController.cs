using System;
using System.Collections;
using System.Data;
using Telnetia.Ms.Units;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    /// <summary>
    /// Operate the incomplete logger 
    /// </summary>
    public class IncompleteDataController : System.IDisposable
    {
        /// <summary>
        /// There is a single shared instance, created lazily by GetInstance and released by Dispose
        /// or DisposeInstanceIfExists. No lock guards it, so it assumes a single (UI) thread.
        /// </summary>
        private static IncompleteDataController m_incompleteDataController;

        private IDataDB m_dataDB;
        private RequestData m_requestData;
        /// <summary>
        /// ask user for information
        /// </summary>
        private RequestType m_requestType;
        /// <summary>
        /// This holds the range values of the logger that was last read. GetRangeFromMemory uses it
        /// only when IncludeRightMemoryLoggerData is true.
        /// </summary>
        private Logger m_oldLoggerData;
        private bool m_includeRightMemoryLoggerData;

        /// <summary>
        /// delegate and event for ask user for typeId through frmIncompleteInformation
        /// </summary>
        public delegate void DoAskForTypeIdEvent();
        private System.Collections.ArrayList m_requestTypeArray;
        private System.Collections.ArrayList m_typeIdFilter;
        private bool m_closeDirectly;
        private string m_location;
        private System.Collections.ArrayList m_settingLoggerParameters;
        /// <summary>
        /// A value of 1 or more means the user has already picked a diver type part number. In that
        /// case the range comes straight from the user selection, and Clear keeps the request data.
        /// It goes back to -1 after every CheckRangeReference.
        /// </summary>
        private int m_diverTypePartNo_id = -1;

        public event DoAskForTypeIdEvent AskForTypeId;

        /// <summary>
        /// The GUI's name of AskForTypeId.
        /// </summary>
        public event DoAskForTypeIdEvent AskUserDiverTypeId
        {
            add { AskForTypeId += value; }
            remove { AskForTypeId -= value; }
        }

        /// <summary>
        /// clean IncompleteDataController
        /// </summary>
        public void Dispose()
        {
            try
            {
                m_requestData = null;

                m_requestType = RequestType.Null;
                m_oldLoggerData = null;
                // Dispose assumes the constructor has run, because the lists and the database
                // handle must not be null. Any exception raised here is swallowed by the empty
                // catch.
                m_requestTypeArray.Clear();
                m_typeIdFilter.Clear();
                m_settingLoggerParameters.Clear();

                //Dispose the parameters which are processed
                m_dataDB.Dispose();
                m_dataDB = null;

                // Clearing the static field lets the next GetInstance build a fresh controller.
                m_incompleteDataController = null;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// clean IncompleteDataController
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            if (m_incompleteDataController != null)
            {
                m_incompleteDataController.Dispose();
                m_incompleteDataController = null;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IncompleteDataController"/> class.
        /// </summary>
        protected IncompleteDataController()
        {
            // The database handle is shared and comes from DataDBController. Dispose calls Dispose
            // on it as well.
            m_dataDB = DataDBController.GetInstance().IDataDB;
            m_requestData = new RequestData();
            m_requestType = RequestType.Null;
            m_requestTypeArray = new System.Collections.ArrayList();
            m_typeIdFilter = new System.Collections.ArrayList();
            m_settingLoggerParameters = new System.Collections.ArrayList();
            m_oldLoggerData = new Logger();
            m_includeRightMemoryLoggerData = false; //Default is false, so logger uses settings before logger memory
            m_location = string.Empty;
        }

        /// <summary>
        /// Get the instance of IncompleteDataController
        /// </summary>
        /// <returns>IncompleteDataController</returns>
        public static IncompleteDataController GetInstance()
        {
            if (m_incompleteDataController == null)
            {
                m_incompleteDataController = new IncompleteDataController();
            }
            return m_incompleteDataController;
        }

        /// <summary>
        /// Get all logger type 
        /// </summary>
        /// <returns>all logger type</returns>
        public DataTable GetAllLoggerTypes()
        {
            return m_dataDB.GetAllLoggerTypes();
        }

        /// <summary>
        /// Get all logger type by typeId
        /// </summary>
        /// <param name="typeId">typeId</param>
        /// <returns>all logger type</returns>
        public DataTable GetAllLoggerTypes(int typeId)
        {
            return m_dataDB.GetAllLoggerTypes(typeId);
        }

        /// <summary>
        /// Get all LoggerPressureUnits 
        /// </summary>
        /// <param name="dataTable"> get data from db</param>
        /// <returns>unchanged dataTable</returns>
        public void GetAllDiverPressureUnits(DataTable dataTable)
        {
            m_dataDB.GetAllDiverPressureUnits(dataTable);
        }

        /// <summary>
        /// Get all Conductivity Units 
        /// </summary>
        /// <param name="dataTable"> get data from db</param>
        /// <returns>unchanged dataTable</returns>
        public void GetAllConductivityUnits(DataTable dataTable)
        {
            m_dataDB.GetAllConductivityUnits(dataTable);
        }

        /// <summary>
        /// Get Reference with typeId and  parameter type
        /// </summary>
        /// <param name="typeId">typeId</param>
        /// <param name="parameterType">parameterType</param>
        /// <returns>reference by typeId and parameter type</returns>
        public DataTable GetReferenceWithTypeIdAndParameterType(int typeId, int parameterType)
        {
            return m_dataDB.GetReferenceWithTypdIdAndParameterType(typeId, parameterType);
        }

        /// <summary>
        /// Get Range with typeId and  parameter type
        /// </summary>
        /// <param name="typeId">typeId</param>
        /// <param name="parameterType">parameterType</param>
        /// <returns>range typeId and parameterType</returns>
        public DataTable GetRangeWithTypeIdAndParameterType(int typeId, int parameterType)
        {
            return m_dataDB.GetRangeWithTypeIdAndParameterType(typeId, parameterType);
        }

        /// <summary>
        /// This method is invoked to start ask for typeId through frmIncompleteInformation
        /// </summary>
        public void RunAskForTypeId()
        {
            // With no subscriber, asking does nothing, so CurrentRequestData keeps its default
            // TypeId of -1 and the caller goes on to throw "without type id".
            if (AskForTypeId != null)
            {
                AskForTypeId();
            }
        }

        /// <summary>
        /// Check to make sure the typeId is right
        /// </summary>
        /// <param name="serialInfo">the logger serialInfo</param>
        /// <param name="outSerialInformation">the right serialInfo </param>
        public void CheckTypeID(string serialInfo, out string outSerialInformation)
        {
            CheckTypeID(serialInfo, "", "", out outSerialInformation);
        }

        /// <summary>
        /// Check to make sure the typeId is right
        /// </summary>
        /// <param name="serialInfo">the logger serialInfo</param>
        /// <param name="ConductivityRange">conductivity Range</param>
        /// <param name="AltitudeUnit">altitude unit </param>
        /// <param name="outSerialInformation">the right serialInfo </param>
        public void CheckTypeID(string serialInfo, string ConductivityRange, string AltitudeUnit, out string outSerialInformation)
        {
            // This is set first so the out parameter is assigned even if an exception is thrown
            // later.
            outSerialInformation = serialInfo;

            LoggerUnchangeableInformation loggerUnchangeableInformation;
            loggerUnchangeableInformation = new LoggerUnchangeableInformation(serialInfo);

            //Check to make sure the typeId is right
            if (loggerUnchangeableInformation.TypeID <= 0)
            {
                //Find the typeId according to serial number
                int typeId = m_dataDB.GetLoggerTypeIdWithSerialNumber(
                    loggerUnchangeableInformation.SerialNumber);
                // Only a positive id from the serial-number lookup is taken. Zero or a negative
                // value means no match, and the code falls through to the parameter-count rules.
                if (typeId > 0)
                {
                    loggerUnchangeableInformation.TypeID = typeId;
                }

                //Find the typeId according to number of parameters  or conductivity range or altitude unit
                if (loggerUnchangeableInformation.NumberOfParameters > 0
                    && loggerUnchangeableInformation.TypeID <= 0)
                {
                    //if the number of parameter is equal to 2, the typeId is 10. 
                    if (loggerUnchangeableInformation.NumberOfParameters == 2)
                    {
                        loggerUnchangeableInformation.TypeID = 10;
                    }
                    //if the number of parameter is equal to 1, 
                    //the typeId can be 1, 6, 7, 13 according to altitude unit
                    else if (loggerUnchangeableInformation.NumberOfParameters == 1)
                    {
                        // The unit is compared without regard to case or surrounding spaces. For
                        // example, " m sl " matches and gives type 7.
                        if (AltitudeUnit.ToUpper().Trim() == "M SL")
                        {
                            loggerUnchangeableInformation.TypeID = 7;
                        }
                        else
                        {
                            // No type can be decided, so the candidates are narrowed for the
                            // question that follows. The filter list is cleared again in Clear.
                            TypeIdFilter.Add(1);
                            TypeIdFilter.Add(6);
                            TypeIdFilter.Add(7);
                            TypeIdFilter.Add(13);
                        }
                    }
                    //If the number of parameter is equal to 3,
                    //the typeId can be 9, 11, 12 according to conductivity range
                    else if (loggerUnchangeableInformation.NumberOfParameters == 3)
                    {
                        // Ranges are compared as exact strings after trimming. For example, "80.0"
                        // does not match "80.00" and ends up in the filter branch.
                        if (ConductivityRange.Trim() == "80.00" || ConductivityRange.Trim() == "30.000")
                        {
                            loggerUnchangeableInformation.TypeID = 12;
                        }
                        else if (ConductivityRange.Trim() == "1.413" || ConductivityRange.Trim() == "5.000"
                                 || ConductivityRange.Trim() == "50.00")
                        {
                            loggerUnchangeableInformation.TypeID = 9;
                        }
                        else if (ConductivityRange.Trim() == "20.00")
                        {
                            loggerUnchangeableInformation.TypeID = 11;
                        }
                        else
                        {
                            TypeIdFilter.Add(9);
                            TypeIdFilter.Add(11);
                            TypeIdFilter.Add(12);
                        }
                    }
                }

                //Ask for typeId from User
                if (loggerUnchangeableInformation.TypeID <= 0)
                {
                    // The request data is reset before asking, so the answer read back afterwards
                    // comes from this question alone. The event handler must write
                    // CurrentRequestData.TypeId before it returns.
                    CurrentRequestData.InitializeData();
                    CurrentRequestType = RequestType.Typeid;
                    m_requestTypeArray.Add(RequestType.Typeid);
                    RunAskForTypeId();

                    loggerUnchangeableInformation.TypeID = CurrentRequestData.TypeId;
                }
            }

            //Check to make sure the typeId is not still equal to zero
            if (loggerUnchangeableInformation.TypeID <= 0)
            {
                //if typeId still equal to zero  after asking from user,
                //or diver is not supported.
                FileContentErrorException fileContentErrorException = new FileContentErrorException();
                fileContentErrorException.PartOfError = AppStrings.appMsgWithoutTypeId;
                throw fileContentErrorException;
            }

            //Check to make sure the diver is supported.
            if (!LoggerController.GetInstance().IsLoggerTypeSupported(loggerUnchangeableInformation.TypeID))
            {
                FileContentErrorException fileContentErrorException = new FileContentErrorException();
                fileContentErrorException.PartOfError = AppStrings.appMsgDiverNotSupported;
                throw fileContentErrorException;
            }
            if (loggerUnchangeableInformation.TypeID > 0)
            {
                // The type id is always two digits, for example 7 becomes "07", and it overwrites
                // characters 13 and 14 of the serial string. This needs serialInfo to be at least
                // 15 characters long, and an id of 100 or more would make the string grow.
                string typeIdS = loggerUnchangeableInformation.TypeID.ToString("D2");
                serialInfo = serialInfo.Substring(0, 13) + typeIdS + serialInfo.Substring(15);
            }
            outSerialInformation = serialInfo;
        }


        /// <summary>
        /// check range reference.
        /// </summary>
        /// <param name="loggerParameters">logger parameters </param>
        /// <param name="typeId">typeId</param>
        /// <param name="warning">warning</param>
        /// <param name="datFile">DATFile</param>
        /// <param name="serialNumber">serialNumber</param>
        /// <param name="differentSerialNumber">is same with seriaNumber</param>
        public void CheckRangeReference(LoggerParameter[] loggerParameters, int typeId, out string warning,
                                        DATFile datFile, string serialNumber, bool differentSerialNumber)
        {
            try
            {
                // Validation only runs when at least one range needs an answer. Reference problems
                // alone only produce a warning.
                if (NeedAskUser(loggerParameters, typeId, out warning))
                {
                    string warning1 = string.Empty;
                    ValidateRangeAndReference(loggerParameters, typeId, out warning1, datFile,
                                              serialNumber, differentSerialNumber);

                    //add two warnings together.
                    if (!warning1.Equals(string.Empty))
                    {
                        warning = warning + Environment.NewLine + warning1;
                    }

                    // CloseDirectly means the user closed the question without answering. In that
                    // case the file is rejected.
                    if (CloseDirectly)
                    {
                        FileContentErrorException fileContentErrorException = new FileContentErrorException();

                        //Get which (pressure or conductivity or both ) has a invalid range
                        ArrayList arrayList = RequestTypeArray;
                        int arrayListCount = arrayList.Count;
                        string partOfError = string.Empty;
                        for (int i = 0; i < arrayListCount; i++)
                        {
                            RequestType requestType = (RequestType)arrayList[i];

                            //pressure
                            if (requestType == RequestType.PressureRange)
                            {
                                // This is an assignment, not an append, so when both ranges are
                                // requested only the last one in the list is reported.
                                partOfError = AppStrings.appParameterPressureName + " "
                                          + AppStrings.appMsgInvalidRange + Environment.NewLine;
                            }

                            //conductivity
                            if (requestType == RequestType.ConductivityRange)
                            {
                                partOfError = AppStrings.appParameterConductivityName + " "
                                          + AppStrings.appMsgInvalidRange + Environment.NewLine;
                            }
                        }
                        fileContentErrorException.PartOfError = partOfError;
                        throw fileContentErrorException;
                    }
                }
            }
            finally
            {
                //Set the diverTypePartNo_Id to -1
                IncompleteDataController.GetInstance().DiverTypePartNo_Id = -1;
              
                // Clear must run whether this method succeeds or throws, so no request state leaks
                // into the next file. The part number is reset first, so Clear also resets the
                // request data.
                Clear();
             
               
            }
        }

        /// <summary>
        /// Validate the unit imported which is equal to the reference or range of the logger selected.
        /// 
        /// </summary>
        /// <param name="valueUnit"> the parameter of importing  </param>
        /// <param name="typeId">logger type id selected </param>
        /// <param name="parameterType">parameter type</param>
        /// <param name="name">reference or range</param>
        /// <returns>Is valid or not</returns>
        public bool ValidateReferenceRange(ValueUnit valueUnit, int typeId, int parameterType, string name)
        {
            // If the name is neither "reference" nor "range", the table stays empty and the method
            // returns false.
            DataTable dataTable = new DataTable();
            if (name.Equals("reference"))
            {
                dataTable = GetReferenceWithTypeIdAndParameterType(typeId, parameterType);
            }

            if (name.Equals("range"))
            {
                dataTable = GetRangeWithTypeIdAndParameterType(typeId, parameterType);
            }

            bool isValid = false;

            int rowCount = dataTable.Rows.Count;
            int i = 0;

            while (i < rowCount)
            {
                // The column read is the one named by name, so the name must match a column in the
                // result of the query.
                double value = Convert.ToDouble(dataTable.Rows[i][name].ToString());
                string unit = dataTable.Rows[i]["parameter_unit"].ToString();

                // For a parameter type other than DiverPressure, CompensatedPressure or
                // Conductivity, the converted value stays -1 and can only match a stored value
                // that rounds to within 5 of -1.
                double convertedValue = -1;
                if (parameterType == (int)ParameterType.DiverPressure || parameterType == (int)ParameterType.CompensatedPressure)
                {
                    convertedValue = UnitConvertWrapper.ConvertPressure(valueUnit.Value, valueUnit.ExportUnit, unit);
                }
                //Conductivity
                if (parameterType == (int)ParameterType.Conductivity)
                {
                    convertedValue = UnitConvertWrapper.ConvertConductivity(valueUnit.Value, valueUnit.ExportUnit, unit);
                }

                double roundRange = Math.Round(value, 0);
                double roundConvertedValue = Math.Round(convertedValue, 0);
                
				// Both values are rounded to whole numbers and then compared with a tolerance of
				// 5. For example, a stored 10 against a file value of 14.6, which rounds to 15, is
				// valid, while 15.6, which rounds to 16, is not. Any matching row makes the whole
				// check valid.
				if (roundRange == roundConvertedValue || Math.Abs(roundRange - roundConvertedValue) <= 5)
                {
                    isValid = true;
                }
                i++;
            }
            return isValid;
        }

        /// <summary>
        /// Add request type
        /// </summary>
        /// <param name="requestType">requestType</param>
        public void AddRequestType(RequestType requestType)
        {
            m_requestTypeArray.Add(requestType);
        }

        /// <summary>
        /// Check if need ask user
        /// </summary>
        /// <param name="loggerParameters">loggerParameters </param>
        /// <param name="typeId">typeId </param>
        /// <param name="warning">warning</param>
        /// <returns>whether need ask user</returns>
        public bool NeedAskUser(LoggerParameter[] loggerParameters, int typeId, out string warning)
        {
            warning = string.Empty;
            int loggerParametersCount = loggerParameters.Length;
            bool isRangeNeedAskUser = false;
            for (int i = 0; i < loggerParametersCount; i++)
            {
                //pressure
                if (loggerParameters[i].ParameterType == ParameterType.DiverPressure
                    || loggerParameters[i].ParameterType == ParameterType.CompensatedPressure)
                {
                    //Validate the original reference's  unit and value
                    //if it's invalid,ask from user
                    string fileUnit = loggerParameters[i].OriginalReference.ExportUnit;
                    bool isValid = true;
                    // An unknown unit makes the reference invalid without checking its value.
                    // Later code uses the unit flags to decide whether the reference is rebuilt.
                    if (!UnitConverter.Pressure.IsValidUnit(fileUnit))
                    {
                        isValid = false;
                        CurrentRequestData.ValidPressureReferenceUnit = false;
                    }
                    else
                    {
                        // A value of -1 marks a missing reference in the file and is treated as
                        // invalid.
                        if (loggerParameters[i].OriginalReference.Value != -1)
                        {
                            if (!ValidateReferenceRange(loggerParameters[i].OriginalReference, typeId, 1, "reference"))
                            {
                                isValid = false;
                                CurrentRequestData.ValidPressureReference = false;
                            }
                        }
                        else
                        {
                            isValid = false;
                            CurrentRequestData.ValidPressureReference = false;
                        }
                    }
                    if (!isValid)
                    {
                        warning = warning
                            + AppStrings.appParameterPressureName + " " + AppStrings.appMsgInvalidReference + Environment.NewLine;
                        // An invalid reference is replaced by 0 in the file's unit, which may
                        // itself be an unknown unit. ValidateRangeAndReference can later replace
                        // it again.
                        ValueUnit originalReference = new ValueUnit(0, fileUnit);
                        loggerParameters[i].OriginalReference = originalReference;
                    }

                    //Validate the original range's  unit and value
                    //if it's invalid,ask from user
                    string rangeFileUnit = loggerParameters[i].OriginalRange.ExportUnit;
                    double rangeValue = loggerParameters[i].OriginalRange.Value;

                    if (!UnitConverter.Pressure.IsValidUnit(rangeFileUnit))
                    {
                        // The file's value is kept so the question can show it next to an unknown
                        // unit.
                        AddRequestType(RequestType.PressureRange);
                        CurrentRequestData.ValidPressureUnit = false;
                        CurrentRequestData.Pressure = rangeValue;
                        isRangeNeedAskUser = true;
                    }
                    else
                    {
                        if (!ValidateReferenceRange(loggerParameters[i].OriginalRange, typeId, 1, "range"))
                        {
                            AddRequestType(RequestType.PressureRange);
                            CurrentRequestData.PressureUnit = rangeFileUnit;
                            isRangeNeedAskUser = true;
                        }
                    }
                }

                //Conductivity
                if (loggerParameters[i].ParameterType == ParameterType.Conductivity)
                {
                    //Validate the unit and value of original reference if it's invalid,ask from user
                    string fileUnit = loggerParameters[i].OriginalReference.ExportUnit;
                    bool isValid = true;
                    if (!UnitConverter.Conductivity.IsValidUnit(fileUnit))
                    {
                        isValid = false;
                        CurrentRequestData.ValidConductivityReferenceUnit = false;

                        //Keep the value, but with the default conductivity unit.
                        ValueUnit originalReference =
                            new ValueUnit(loggerParameters[i].OriginalReference.Value,
                            "mS/cm");
                        loggerParameters[i].OriginalReference = originalReference;
                    }

                    if (loggerParameters[i].OriginalReference.Value != -1)
                    {
                        if (!ValidateReferenceRange(loggerParameters[i].OriginalReference, typeId, 3, "reference"))
                        {
                            isValid = false;
                            CurrentRequestData.ValidConductivityReference = false;
                        }
                    }
                    else
                    {
                        isValid = false;
                        CurrentRequestData.ValidConductivityReference = false;
                    }

                    if (!isValid)
                    {
                        warning = warning
                            + AppStrings.appParameterConductivityName + " "
                            + AppStrings.appMsgInvalidReference + Environment.NewLine;
                        // This uses the file's original unit, not mS/cm, so an unknown unit comes
                        // back here even after the replacement made above.
                        ValueUnit originalReference = new ValueUnit(0, fileUnit);
                        loggerParameters[i].OriginalReference = originalReference;
                    }

                    //Validate the unit and value of original range if it's invalid,ask from user
                    string rangeFileUnit = loggerParameters[i].OriginalRange.ExportUnit;
                    double rangeValue = loggerParameters[i].OriginalRange.Value;
                    if (!UnitConverter.Conductivity.IsValidUnit(rangeFileUnit))
                    {
                        AddRequestType(RequestType.ConductivityRange);
                        CurrentRequestData.ValidConductivityUnit = false;
                        CurrentRequestData.Conductivity = rangeValue;
                        isRangeNeedAskUser = true;
                    }
                    else
                    {
                        if (!ValidateReferenceRange(loggerParameters[i].OriginalRange, typeId, 3, "range"))
                        {
                            AddRequestType(RequestType.ConductivityRange);
                            CurrentRequestData.ConductivityUnit = rangeFileUnit;
                            isRangeNeedAskUser = true;
                        }
                    }
                }
            }
            return isRangeNeedAskUser;
        }

        /// <summary>
        /// Validate range and reference if changed it returns other Logger parameter
        /// </summary>
        /// <param name="loggerParameters">logger parameters</param>
        /// <param name="typeId">typeId</param>
        /// <param name="warning">warning</param>
        /// <param name="datFile">DATFile</param>
        /// <param name="serialNumber">serialNumber</param>
        /// <param name="differentSerialNumber">is same with seriaNumber</param>
        /// <returns>logger parameters</returns>
        public LoggerParameter[] ValidateRangeAndReference(LoggerParameter[] loggerParameters, int typeId,
                                                           out string warning, DATFile datFile,
                                                           string serialNumber, bool differentSerialNumber)
        {
            warning = string.Empty;

            //The diver type part no is applied by user so that typeId is known, reference is known
            if (m_diverTypePartNo_id >= 1)
            {
                //diverTypePartNo_Id >=1,for exampel eCTD exists,So user need select CTD range.
                GetRangeForLoggerParametersFromUserSelection(loggerParameters, typeId);
                return loggerParameters;
            }

            // Get the range and reference from diver setting if possible;
            if (GetRangeFromDiverSettings(loggerParameters, serialNumber, typeId))
            {
                return loggerParameters;
            }

            // Old memory data is only trusted when this is not a DAT import, the serial number is
            // unchanged, and the caller has allowed it.
            if (!ImportingController.Instance.IsImportingDATFile && !differentSerialNumber
                && m_includeRightMemoryLoggerData)
            {
                // Get the range and reference from old diver's data.
                if (GetRangeFromMemory(loggerParameters, serialNumber, typeId))
                {
                    return loggerParameters;
                }
            }

            // Get the range and reference from the new file's data if possible.
            if (datFile.m_typeId > 0)
            {
                int loggerParametersCount = loggerParameters.Length;
                for (int i = 0; i < loggerParametersCount; i++)
                {
                    LoggerParameter loggerParameter = loggerParameters[i];

                    if (loggerParameter.ParameterType == ParameterType.DiverPressure
                        || loggerParameter.ParameterType == ParameterType.CompensatedPressure)
                    {
                        if (IsRequestTypeGiven(RequestType.PressureRange))
                        {
                            int parametersCount = datFile.m_parameters.Count;
                            for (int j = 0; j < parametersCount; j++)
                            {
                                //compare the parameter type in file with loggerparameters wish range.
                                //if it is the same,use file's range to show in tree.
                                Parameter parameter = (Parameter)datFile.m_parameters[j];
                                if (parameter.m_parameterType == (int)loggerParameter.ParameterType)
                                {
                                    ValueUnit tempRange = new ValueUnit(parameter.m_range, parameter.m_parameterUnit);
                                    loggerParameters[i].OriginalRange = tempRange;
                                    //if original reference is not too large.
                                    //on the one hand ,don't want to make it a large number by unit convert.
                                    //on the other hand,original reference can not be changed from validate.
                                    if (!m_requestData.ValidPressureReference
                                        || !m_requestData.ValidPressureReferenceUnit)
                                    {
                                        ValueUnit tempReference = new ValueUnit(parameter.m_reference, parameter.m_parameterUnit);
                                        loggerParameters[i].OriginalReference = tempReference;
                                    }
                                }
                            }
                        }
                    }

                    if (loggerParameter.ParameterType == ParameterType.Conductivity)
                    {
                        if (IsRequestTypeGiven(RequestType.ConductivityRange))
                        {
                            int parametersCount = datFile.m_parameters.Count;
                            for (int j = 0; j < parametersCount; j++)
                            {
                                //compare the parameter type in file with loggerparameters wish range.
                                //if it is the same,use file's range to show in tree.
                                Parameter parameter = (Parameter)datFile.m_parameters[j];
                                if (parameter.m_parameterType == (int)loggerParameter.ParameterType)
                                {
                                    ValueUnit tempRange = new ValueUnit(parameter.m_range, parameter.m_parameterUnit);
                                    loggerParameters[i].OriginalRange = tempRange;
                                    if (!m_requestData.ValidConductivityReference
                                      || !m_requestData.ValidConductivityReferenceUnit)
                                    {
                                        ValueUnit tempReference = new ValueUnit(parameter.m_reference, parameter.m_parameterUnit);
                                        loggerParameters[i].OriginalReference = tempReference;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                //the typeid found maybe not right,so here also ask user for the typeid.
                CurrentRequestData.TypeId = typeId;

                for (int i = 0; i < loggerParameters.Length; i++)
                {
                    if (loggerParameters[i].ParameterType == ParameterType.DiverPressure
                        || loggerParameters[i].ParameterType == ParameterType.CompensatedPressure)
                    {
                        if (IsRequestTypeGiven(RequestType.PressureRange))
                        {
                            m_requestData.Pressure = loggerParameters[i].OriginalRange.Value;
                            m_requestData.PressureUnit = loggerParameters[i].OriginalRange.ExportUnit;
                        }
                    }

                    if (loggerParameters[i].ParameterType == ParameterType.Conductivity)
                    {
                        if (IsRequestTypeGiven(RequestType.ConductivityRange))
                        {
                            m_requestData.Conductivity = loggerParameters[i].OriginalRange.Value;
                            m_requestData.ConductivityUnit = loggerParameters[i].OriginalRange.ExportUnit;
                        }
                    }
                }

                RunAskForTypeId();

                // If the user closed the question, the parameters are left unchanged and
                // CheckRangeReference turns CloseDirectly into an error.
                if (!m_closeDirectly)
                {
                    GetRangeForLoggerParametersFromUserSelection(loggerParameters, typeId);
                }
            }

            return loggerParameters;
        }

        /// <summary>
        /// If some reference format is wrong on record, to make record to be written to excel file,
        /// Pick up right reference with the typeId and parameterType
        /// </summary>
        /// <param name="typeId">typeId</param>
        /// <param name="parameterType">parameterType</param>
        /// <param name="unitTo">the unit of reference</param>
        /// <returns>reference </returns>
        private ValueUnit MakeRightReference(int typeId, ParameterType parameterType, string unitTo)
        {
            DataTable referenceTable = GetReferenceWithTypeIdAndParameterType(typeId, (int)parameterType);

            //for CTD typeId 2,reference table has two value.
            //the rowCount of reference table is not 1,don't know which reference for choice.

            double reference = 0;
            // When there are zero rows, or more than one row as for some multi-reference types, no
            // reference can be chosen, so 0 in the target unit is returned.
            if (referenceTable.Rows.Count == 1)
            {
                string unitFrom = referenceTable.Rows[0]["parameter_unit"].ToString();
                double oldReference = Convert.ToDouble(referenceTable.Rows[0]["reference"].ToString());

                if (parameterType == ParameterType.DiverPressure
                    || parameterType == ParameterType.CompensatedPressure)
                {
                    reference = UnitConvertWrapper.ConvertPressure(oldReference, unitFrom, unitTo);
                }

                if (parameterType == ParameterType.Conductivity)
                {
                    reference = UnitConvertWrapper.ConvertConductivity(oldReference, unitFrom, unitTo);
                }
            }
            return new ValueUnit(reference, unitTo);
        }

        /// <summary>
        /// Whether same request type is exists in requestTypeArray
        /// </summary>
        /// <param name="requestType">the RequestType is given </param>
        /// <returns>exists or no exists</returns>
        public bool IsRequestTypeGiven(RequestType requestType)
        {
            bool isExist = false;
            int requestTypeArrayCount = m_requestTypeArray.Count;
            for (int i = 0; i < requestTypeArrayCount; i++)
            {
                if ((RequestType)m_requestTypeArray[i] == requestType)
                {
                    isExist = true;
                }
            }
            return isExist;
        }

        /// <summary>
        /// Get range for parameters from user selection
        /// </summary>
        /// <param name="loggerParameters">logger Parameters</param>
        /// <param name="typeId">TypeId</param>
        private void GetRangeForLoggerParametersFromUserSelection(LoggerParameter[] loggerParameters, int typeId)
        {
            int loggerParametersCount = loggerParameters.Length;
            for (int i = 0; i < loggerParametersCount; i++)
            {
                LoggerParameter loggerParameter = loggerParameters[i];
                if (loggerParameter.ParameterType == ParameterType.DiverPressure
                    || loggerParameter.ParameterType == ParameterType.CompensatedPressure)
                {
                    if (IsRequestTypeGiven(RequestType.PressureRange))
                    {
                        ValueUnit valueUnitRange = new ValueUnit(CurrentRequestData.Pressure,
                                                                 CurrentRequestData.PressureUnit);
                        loggerParameters[i].OriginalRange = valueUnitRange;

                        if (!m_requestData.ValidPressureReference
                             || !m_requestData.ValidPressureReferenceUnit)
                        {
                            // DiverPressure is passed even for compensated pressure, so the
                            // reference is always looked up under the diver pressure type.
                            ValueUnit valueUnitReference = MakeRightReference(typeId, ParameterType.DiverPressure,
                                                                     loggerParameters[i].OriginalRange.ExportUnit);
                            loggerParameters[i].OriginalReference = valueUnitReference;
                        }
                    }
                }

                if (loggerParameter.ParameterType == ParameterType.Conductivity)
                {
                    if (IsRequestTypeGiven(RequestType.ConductivityRange))
                    {
                        ValueUnit valueUnitRange = new ValueUnit(CurrentRequestData.Conductivity,
                                                                 CurrentRequestData.ConductivityUnit);
                        loggerParameters[i].OriginalRange = valueUnitRange;

                        if (!m_requestData.ValidConductivityReference
                            || !m_requestData.ValidConductivityReferenceUnit)
                        {
                            ValueUnit valueUnitReference = MakeRightReference(typeId, ParameterType.Conductivity,
                                                   loggerParameters[i].OriginalRange.ExportUnit);
                            loggerParameters[i].OriginalReference = valueUnitReference;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Make set logger parameters
        /// </summary>
        /// <returns>logger parameters</returns>
        public LoggerParameter[] MakeSettingLoggerParameters()
        {
            int settingLoggerParameterCount = m_settingLoggerParameters.Count;
            LoggerParameter[] loggerParameters = new LoggerParameter[settingLoggerParameterCount];
            for (int i = 0; i < settingLoggerParameterCount; i++)
            {
                // Entries that are not LoggerParameter become null in the result, because of the
                // "as" cast.
                LoggerParameter loggerParameter = m_settingLoggerParameters[i] as LoggerParameter;
                loggerParameters[i] = loggerParameter;
            }
            return loggerParameters;
        }

        /// <summary>
        /// Get range from diver setting
        /// </summary>
        /// <param name="loggerParameters">loggerParameters</param>
        /// <param name="serialNumber">serialNumber</param>
        /// <param name="typeId">typeId</param>
        /// <returns>range  from diver's settings</returns>
        private bool GetRangeFromDiverSettings(LoggerParameter[] loggerParameters, string serialNumber, int typeId)
        {
            bool isRangeExist = false;
            // Stored settings win over memory and the file. Only the first row is used, and every
            // range column must convert to a number.
            DataTable diverSettingsData = m_dataDB.GetRangeFromDiverSettingsWithSerialNumber(serialNumber);
            // Get the range and reference from diver setting if possible;
            if (diverSettingsData.Rows.Count >= 1)
            {
                string pressureUnit = diverSettingsData.Rows[0]["pressure_range_unit"].ToString();
                double pressureRange = Convert.ToDouble(diverSettingsData.Rows[0]["pressure_range_value"].ToString());
                string conductivityUnit = diverSettingsData.Rows[0]["conductivity_range_unit"].ToString();
                double conductivityRange = Convert.ToDouble(diverSettingsData.Rows[0]["conductivity_range_value"].ToString());

                m_requestData.Pressure = pressureRange;
                m_requestData.PressureUnit = pressureUnit;
                m_requestData.Conductivity = conductivityRange;
                m_requestData.ConductivityUnit = conductivityUnit;

                GetRangeForLoggerParametersFromUserSelection(loggerParameters, typeId);
                isRangeExist = true;
            }
            return isRangeExist;
        }

        /// <summary>
        /// Get range from memeory
        /// </summary>
        /// <param name="loggerParameters">logger parameter</param>
        /// <param name="serialNumber">serialNumber</param>
        /// <param name="typeId">typeId</param>
        /// <returns>range from memeory</returns>
        private bool GetRangeFromMemory(LoggerParameter[] loggerParameters, string serialNumber, int typeId)
        {
            m_requestData.Pressure = m_oldLoggerData.PressureRangeValue;
            m_requestData.PressureUnit = m_oldLoggerData.PressureRangeUnit;
            m_requestData.Conductivity = m_oldLoggerData.ConductivityRangeValue;
            m_requestData.ConductivityUnit = m_oldLoggerData.ConductivityRangeUnit;

            GetRangeForLoggerParametersFromUserSelection(loggerParameters, typeId);
            // This always reports success, even when the old logger data is empty or only has its
            // defaults.
            return true;
        }

        /// <summary>
        /// Clean sociable variable
        /// </summary>
        public void Clear()
        {
            // A part-number selection made by the user is kept until CheckRangeReference resets
            // the id.
            if (m_diverTypePartNo_id < 1)
            {
                CurrentRequestData.InitializeData();
            }

            CurrentRequestType = RequestType.Null;
            m_closeDirectly = false;

            m_requestTypeArray.Clear();
            m_typeIdFilter.Clear();
            m_settingLoggerParameters.Clear();

            Location = string.Empty;
        }

        /// <summary>
        /// The logger is same with old 
        /// </summary>
        /// <param name="logger">logger</param>
        public void SetOldLoggerData(Logger logger)
        {
            m_oldLoggerData.SerialNumber = logger.SerialNumber;
            m_oldLoggerData.PressureRangeValue = logger.PressureRangeValue;
            m_oldLoggerData.PressureRangeUnit = logger.PressureRangeUnit;
            m_oldLoggerData.ConductivityRangeValue = logger.ConductivityRangeValue;
            m_oldLoggerData.ConductivityRangeUnit = logger.ConductivityRangeUnit;
        }

        /// <summary>
        /// Get or set Location
        /// </summary>
        public string Location
        {
            get
            {
                return m_location;
            }
            set
            {
                m_location = value;
            }
        }
        /// <summary>
        /// Get or set CurrentRequestData
        /// </summary>
        public RequestData CurrentRequestData
        {
            get
            {
                return m_requestData;
            }
            set
            {
                m_requestData = value;
            }
        }

        /// <summary>
        /// Get or set CurrentRequestType
        /// </summary>
        public RequestType CurrentRequestType
        {
            get
            {
                return m_requestType;
            }
            set
            {
                m_requestType = value;
            }
        }

        /// <summary>
        /// Get TypeIdFilter
        /// </summary>
        public ArrayList TypeIdFilter
        {
            get
            {
                return m_typeIdFilter;
            }
        }

        /// <summary>
        /// Get RequestTypeArray
        /// </summary>
        public ArrayList RequestTypeArray
        {
            get
            {
                return m_requestTypeArray;
            }
        }

        /// <summary>
        /// Get or set CloseDirectly
        /// </summary>
        public bool CloseDirectly
        {
            get
            {
                return m_closeDirectly;
            }
            set
            {
                m_closeDirectly = value;
            }
        }

        /// <summary>
        /// Get SettingsLoggerParameters
        /// </summary>
        public ArrayList SettingsLoggerParameters
        {
            get
            {
                return m_settingLoggerParameters;
            }
        }

        /// <summary>
        /// Get or set DiverTypePartNo_Id
        /// </summary>
        public int DiverTypePartNo_Id
        {
            get
            {
                return m_diverTypePartNo_id;
            }
            set
            {
                m_diverTypePartNo_id = value;
            }
        }

        /// <summary>
        /// Get OldLoggerData
        /// </summary>
        public Logger OldLoggerData
        {
            get
            {
                return m_oldLoggerData;
            }
        }
        /// <summary>
        /// Get or set IncludeRightMemoryLoggerData
        /// </summary>
        public bool IncludeRightMemoryLoggerData
        {
            get
            {
                return m_includeRightMemoryLoggerData;
            }

            set
            {
                m_includeRightMemoryLoggerData = value;
            }
        }
    }
}
