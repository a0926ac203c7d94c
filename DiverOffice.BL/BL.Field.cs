using System;

namespace DiverOffice.BL
{		
	// Represents a single field.
	class Field	
	{
        string m_fieldName = string.Empty;
        string m_fieldUnit = string.Empty;
        string m_fieldDescription = string.Empty;
        string m_fieldType = string.Empty;
        string m_fieldValue = string.Empty;

        /// <summary>
        /// Gives the name the field takes in an exported file, which can differ from Name.
        /// </summary>
        string m_fieldNameInFile = string.Empty;
        
        /// <summary>
        /// Field's name.
        /// </summary>
        public string Name
        {
            get
            {
                return m_fieldName;
            }
            set
            {
                m_fieldName = value;
            }
        }

        /// <summary>
        /// Field's unit.
        /// </summary>
        public string Unit
        {
            get
            {
                return m_fieldUnit;
            }
            set
            {
                m_fieldUnit = value;
            }
        }

        /// <summary>
        /// Field's description.
        /// </summary>
        public string Description
        {
            get
            {
                return m_fieldDescription;
            }
            set
            {
                m_fieldDescription = value;
            }
        }

        /// <summary>
        /// Field's type.
        /// </summary>
        public string Type
        {
            get
            {
                return m_fieldType;
            }
            set
            {
                m_fieldType = value;
            }
        }

        /// <summary>
        /// Field's value.
        /// </summary>
        public string Value
        {
            get
            {
                return m_fieldValue;
            }
            set
            {
                m_fieldValue = value;
            }
        }

        /// <summary>
        /// Shows how the parameter name should be shown in the final exported file.
        /// </summary>
        public string NameInFile
        {
            get
            {
                return m_fieldNameInFile;
            }
            set
            {
                m_fieldNameInFile = value;
            }
        }
    }// Field

}
