namespace SELDAVIK.TEDS
{
    /// <summary>
    /// Error codes for access to TEDS data.
    /// </summary>
    public enum eErrorCode
    {
        /// <summary>
        /// Everything OK
        /// </summary>
        ERR_SUCCESS = 0,

        /// <summary>
        /// Using a TEDS-API method to change single properties (SetProp) on an existing channel node is not allowed.
        /// </summary>
        ERR_CHANGEDVALUE = -3,

        /// <summary>
        /// Tried to create a sensor with no sense writing created XML file.
        /// </summary>
        ERR_FILECREATION = -32,

        /// <summary>
        /// The specified node is not present in the structure.
        /// </summary>
        ERR_NODEINDEX = -33,

        /// <summary>
        /// A required parameter is missing.
        /// </summary>
        ERR_PARAMETERS = -34,

        /// <summary>
        /// The structure of a foreign TEDS-Sensor is invalid.
        /// For example it might not contain channel nodes at all.
        /// </summary>
        ERR_NODES = -35,

        /// <summary>
        /// TEDS having this extension (e.g.DLL, XML, LIN) is not permissible for CreateTEDS() method.
        /// </summary>
        ERR_TEDSCREATE = -36,

        /// <summary>
        /// A SensorTEDS applied to CreateTemplate() method must be of type TEDS_TYPE_LIN or TEDS_TYPE_DLL.
        /// </summary>
        ERR_TEMPLATECREATE = -37,

        /// <summary>
        /// The only supported value for parameter m_dwHowToDel in the method managerDeleteTedsConfig() is TEDS_DEL_CONFIG.
        /// </summary>
        ERR_DELETE = -38,

        /// <summary>
        /// Using OpenTeds(uPtr_t pSensor, uPtr_t *pTeds) for a file which doesn't support interface could raise this error.
        /// </summary>
        ERR_FILEOPEN = -39,

        /// <summary>
        /// The method managerTransferConfiguration() doesn't support this transfer direction.<br/>
        /// This error code is available from version 2.7.0.0.
        /// </summary>
        ERR_TRANSFER = -40,

        /// <summary>
        /// Used for a method which doesn't support a template, but a template was given.
        /// </summary>
        ERR_TEMPLATE = -41,

        /// <summary>
        /// Could not set TDL file directory with a function call to 
        /// managerSetInitStructure() or sensorSetTdlDirectory().
        /// </summary>
        ERR_TDLDIRECTORY = -42,

        /// <summary>
        /// A foreign DB referenced from sensorDBinit() does not fit to the TEDS-API template structure. <br/>
        /// This has no effect on the usage of this TDA-API.
        /// </summary>
        NOT_TEMPLATEFORSENSORDB = -43,

        /// <summary>
        /// There are no parameters set for the given identifiers.
        /// </summary>
        NO_PARAMETERS = -44,

        /// <summary>
        /// Trying to save changes of a node without a none SELDAVIK Serial Number.
        /// </summary>
        NO_HBMSERIALNUMBER = -45,

        /// <summary>
        /// The file could not be found in the specified directory.
        /// </summary>
        ERR_FILENOTFOUND = -46,

        /// <summary>
        /// The XML directory path contained in the sensor structure is not set.
        /// </summary>
        ERR_XMLDIRECTORY = -47,

        /// <summary>
        /// A parameter pointer is NULL.
        /// </summary>
        ERR_NULL_POINTER = -48,

        /// <summary>
        /// Insufficient memory size allocated for passing parameters.
        /// </summary>
        ERR_SIZETOSMALL = -49,

        /// <summary>
        /// No power function could be found for calibration curve usage.
        /// </summary>
        ERR_CALCURVEPOWER = -50,

        /// <summary>
        /// The connected DAQ was not recognized by NICAQmxTeds.
        /// </summary>
        ERR_NO_UNITS = -51,

        /// <summary>
        /// The number of parameters used in calling a TedsDl function is wrong.
        /// </summary>
        ERR_WRONG_CALL_PARAMETERS = -52,

        /// <summary>
        /// The node cannot be used with this function because it can't be resolved to a registered template.<br/>
        /// This error code is available from version 2.4.2.0.
        /// </summary>
        ERR_TEMPLATEUNKNOWN = -53,

        /// <summary>
        /// A required TDL property could not be found in the corresponding TDL file.
        /// </summary>
        ERR_TDL_PROPERTY_NOT_FOUND = -100,

        /// <summary>
        /// The connected sensor did not provide teds channel node and GetPhysUnitTeds cannot provide a physical unit.<br/>
        /// This error code is available from version 2.7.0.0.
        /// </summary>
        ERR_PHYSUNIT_NOTFOUND = -106000,

        /// <summary>
        /// Value was no valid member of ph_unit_table enumeration.<br/>
        /// This error code is available from version 2.7.0.0.
        /// </summary>
        ERR_PHYSUNIT_ILLEGALNUMBER = -106002,

        /// <summary>
        /// Units are not related to each other.<br/>
        /// This error code is available from version 2.7.0.0.
        /// </summary>
        ERR_PHYSUNIT_NOTRELATED = -106004,

        /// <summary>
        /// The factors which were try to put into table do not have, or do not fulfill the condition m_lFactor[7] = 1.<br/>
        /// This error code is available from version 2.7.0.0.
        /// </summary>
        ERR_PHYSUNIT_WRONGFACTORS = -106006,
    }
}
