/*
 * Caches the language index in a static field that is read lazily from PlayerPrefs with a default
 * of 0; -1 means not yet read.
 */
using UnityEngine;

public static class GameSetting
{
    const string LANG = "lang";
    static int Language = -1;

    public static int GetLanguageSetting()
    {
        if (Language < 0)
            Language = PlayerPrefs.GetInt(LANG, 0);
        return (Language >= 0 ? Language : 0);
    }

    public static void SetLanguageSetting(int langIndex)
    {
        Language = langIndex;
        PlayerPrefs.SetInt(LANG, Language);
    }
}
