using System.Globalization;
using BelnoVio.Contracts.Services;
using BelnoVio.Localization;

namespace BelnoVio.Services;

public class LocalizationService : ILocalizationService
{
    // The languages the app has texts for, by the name the settings list shows, with their culture.
    private readonly Dictionary<string, string> _cultures = new Dictionary<string, string>
    {
        ["English"] = "en",
        ["Spanish"] = "es",
    };

    public void ChangeLanguage(string language)
    {
        LocalizationResourceManager.Instance.SetCulture(new CultureInfo(_cultures[language]));
    }

    public IEnumerable<string> GetAvailableLanguages() => _cultures.Keys;

    /// <summary>
    /// The phone's language where the app has it, else English.
    /// </summary>
    public string GetCurrentLanguage()
    {
        var culture = LocalizationResourceManager.Instance.Culture.TwoLetterISOLanguageName;
        return _cultures.FirstOrDefault(c => c.Value == culture).Key ?? "English";
    }

    public string GetTranslation(string text) => LocalizationResourceManager.Instance[text];
}
