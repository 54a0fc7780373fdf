/// <summary>
/// Kinds of downloaded file, each with its folder on the file host and its extension.
/// </summary>
public enum ResourceFileKind
{
    [EnumResourceConfig("", "")]
    Common,
    [EnumResourceConfig("json/", ".json")]
    JSONData,
    [EnumResourceConfig("xml/", ".xml")]
    XMLData
}
