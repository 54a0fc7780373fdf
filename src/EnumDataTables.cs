/// <summary>
/// The data tables; each names its json file (lower case) under Resources/json and on the file host.
/// </summary>
public enum EnumDataTables
{
    [EnumClassValue("stringtable")]
    StringTable,
    [EnumClassValue("achievementtable")]
    AchievementTable
}
