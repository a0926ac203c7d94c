namespace DiverOffice.BL
{
    /// <summary>
    /// Structure for incomplete data:typeId,pressure, pressureUnit, 
    /// conductivity,conductivityUnit, valid pressureUnit,conductivityUnit,
    /// referenceUnit, referene of pressure , ,pressure, pressurUnit, ,conductivity, 
    /// conductivityUnit
    /// </summary>
    public class RequestData
    {
        /// <summary>
        /// -1 for numbers and empty strings for units mean "not given". The valid flags start true
        /// and are only ever set to false during a check.
        /// </summary>
        private int m_typeId;
        private double m_pressure;
        private string m_pressureUnit;
        private double m_conductivity;
        private string m_conductivityUnit;

        private bool m_validPressureUnit;
        private bool m_validConductivityUnit;
        private bool m_validPressureReferenceUnit;
        private bool m_validConductivityReferenceUnit;
        private bool m_validPressureReference;
        private bool m_validConductivityReference;

        private ParameterType m_parameterType;

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestData"/> class.
        /// </summary>
        public RequestData()
        {
            InitializeData();
        }

        /// <summary>
        /// Set default value for requestData
        /// </summary>
        public void InitializeData()
        {
            // TypeId -1 is what CheckTypeID reads back when nobody answered, and it leads to the
            // "without type id" error.
            m_typeId = -1;
            m_pressure = -1;
            m_pressureUnit = string.Empty;
            m_conductivity = -1;
            m_conductivityUnit = string.Empty;
            m_parameterType = ParameterType.Unknown;

            // The flags start true so that a missing check counts as valid. Only NeedAskUser turns
            // them off, and only InitializeData turns them back on.
            m_validPressureUnit = true;
            m_validConductivityUnit = true;
            m_validPressureReferenceUnit = true;
            m_validConductivityReferenceUnit = true;
            m_validPressureReference = true;
            m_validConductivityReference = true;
        }

        /// <summary>
        /// Get or set TypeId
        /// </summary>
        public int TypeId
        {
            get
            {
                return m_typeId;
            }
            set
            {
                m_typeId = value;
            }
        }

        /// <summary>
        /// Get or set Pressure
        /// </summary>
        public double Pressure
        {
            get
            {
                return m_pressure;
            }
            set
            {
                m_pressure = value;
            }
        }

        /// <summary>
        /// Get or set PressureUnit
        /// </summary>
        public string PressureUnit
        {
            get
            {
                return m_pressureUnit;
            }
            set
            {
                m_pressureUnit = value;
            }
        }

        /// <summary>
        /// Get or set Conductivity
        /// </summary>
        public double Conductivity
        {
            get
            {
                return m_conductivity;
            }
            set
            {
                m_conductivity = value;
            }
        }

        /// <summary>
        /// Get or set ConductivityUnit
        /// </summary>
        public string ConductivityUnit
        {
            get
            {
                return m_conductivityUnit;
            }
            set
            {
                m_conductivityUnit = value;
            }
        }

        /// <summary>
        /// Get or set ValidPressureUnit
        /// </summary>
        public bool ValidPressureUnit
        {
            get
            {
                return m_validPressureUnit;
            }
            set
            {
                m_validPressureUnit = value;
            }
        }

        /// <summary>
        /// Get or set ValidConductivityUnit
        /// </summary>
        public bool ValidConductivityUnit
        {
            get
            {
                return m_validConductivityUnit;
            }
            set
            {
                m_validConductivityUnit = value;
            }
        }

        /// <summary>
        /// Get or set ValidPressureReferenceUnit
        /// </summary>
        public bool ValidPressureReferenceUnit
        {
            get
            {
                return m_validPressureReferenceUnit;
            }
            set
            {
                m_validPressureReferenceUnit = value;
            }
        }

        /// <summary>
        /// Get or set ValidConductivityReferenceUnit
        /// </summary>
        public bool ValidConductivityReferenceUnit
        {
            get
            {
                return m_validConductivityReferenceUnit;
            }
            set
            {
                m_validConductivityReferenceUnit = value;
            }
        }

        /// <summary>
        /// Get or set ValidPressureReference
        /// </summary>
        public bool ValidPressureReference
        {
            get
            {
                return m_validPressureReference;
            }
            set
            {
                m_validPressureReference = value;
            }
        }

        /// <summary>
        /// Get or set ValidConductivityReference
        /// </summary>
        public bool ValidConductivityReference
        {
            get
            {
                return m_validConductivityReference;
            }
            set
            {
                m_validConductivityReference = value;
            }
        }

        /// <summary>
        /// Get or set CurrentParameterType
        /// </summary>
        public ParameterType CurrentParameterType
        {
            get
            {
                return m_parameterType;
            }
            set
            {
                m_parameterType = value;
            }
        }
    }
}
