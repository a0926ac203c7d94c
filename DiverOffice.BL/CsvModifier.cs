/*
 * Contract for one CSV column: its header, converted value and value type.
 */
namespace DiverOffice.BL
{
    using System;

    public interface CsvModifier
    {
        string columnName();
        object getData(object inputData);
        Type getDataType();
    }
}
