/// <summary>
/// Interface language; the name is the file under Resources/LanguageTxt.
/// </summary>
public enum Language
{
    Chinese,
    English,
    Japanese,
    Korean,
}
