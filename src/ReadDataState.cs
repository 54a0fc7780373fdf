/// <summary>
/// What DataTableManager has recorded for a table file.
/// </summary>
public enum ReadDataState
{
    Loading,
    Loaded,
    Error
}
