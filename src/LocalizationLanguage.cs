/// <summary>
/// Maps each of 13 languages to the index 0 to 12 that is stored in Data.languageNo and used to
/// index the popup's button, tick and glow lists.
/// </summary>
public static class LocalizationLanguage
{
    public static int ENGLISH = 0;
    public static int ARABIC = 1;
    public static int GERMAN = 2;
    public static int SPANISH = 3;
    public static int FRENCH = 4;
    public static int ITALIAN = 5;
    public static int PORTUGUESE = 6;
    public static int CHINESE_SIMPLIFIED = 7;
    public static int CHINESE_TRADITIONAL = 8;
    public static int RUSSIAN = 9;
    public static int KOREAN = 10;
    public static int JAPANESE = 11;
    public static int TURKISH = 12;
}
