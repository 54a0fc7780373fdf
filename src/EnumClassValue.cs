using System;

/// <summary>
/// The file name of a data table, set on each EnumDataTables member.
/// </summary>
public class EnumClassValue : Attribute
{
    public string FileName;

    public EnumClassValue(string fileName)
    {
        this.FileName = fileName;
    }

    /// <summary>
    /// The table whose file name is fileName; the first table when none matches.
    /// </summary>
    public static EnumDataTables GetEnumDataTables(string fileName)
    {
        foreach (EnumDataTables e in Enum.GetValues(typeof(EnumDataTables)))
        {
            if (e.RetrieveEnum<EnumClassValue>().FileName == fileName)
            {
                return e;
            }
        }
        return default(EnumDataTables);
    }
}
