/*
 * Switches the current language, lists the available ones and translates text.
 */
namespace BelnoVio.Contracts.Services;
public interface ILocalizationService
{
    void ChangeLanguage(string language);
    IEnumerable<string> GetAvailableLanguages();
    string GetCurrentLanguage();
    string GetTranslation(string text);
}
