using System;

public static class EnumExtensions
{
    /// <summary>
    /// The attribute of type T on this enum member (see CommonFunction.RetrieveEnum).
    /// </summary>
    public static T RetrieveEnum<T>(this Enum value)
    {
        return CommonFunction.RetrieveEnum<T>(value);
    }
}
