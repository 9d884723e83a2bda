/*
 * Lets a term be translated with term.GetLocalizedString() through I2 Localization.
 */
using I2.Loc;

public static class I2LocalizationStringExtension
{
    public static string GetLocalizedString(this string term)
    {
        return LocalizationManager.GetTranslation(term);
    }
}
