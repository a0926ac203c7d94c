using System;
using System.Reflection;

namespace DiverOffice.BL
{
    /// <summary>
    /// Reads the text attached to an enumeration value with StringValueAttribute.
    /// </summary>
    public static class StringEnum
    {
        /// <summary>
        /// Returns the StringValue of the value, or null when it has none.
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
            StringValueAttribute[] attributes = fieldInfo == null ? null :
                (StringValueAttribute[])fieldInfo.GetCustomAttributes(typeof(StringValueAttribute), false);
            return attributes != null && attributes.Length > 0 ? attributes[0].Value : null;
        }
    }
}
