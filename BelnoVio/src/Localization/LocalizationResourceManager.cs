using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace BelnoVio.Localization;

/// <summary>
/// The app's texts in the current culture; a binding to its indexer follows a change of culture.
/// </summary>
public class LocalizationResourceManager : INotifyPropertyChanged
{
    private static readonly ResourceManager Texts = new ResourceManager(typeof(LocalizationResourceManager));

    public static LocalizationResourceManager Instance { get; } = new LocalizationResourceManager();

    public CultureInfo Culture { get; private set; } = CultureInfo.CurrentUICulture;

    /// <summary>
    /// A key with no text gives the key itself.
    /// </summary>
    public string this[string key] => Texts.GetString(key, Culture) ?? key;

    public void SetCulture(CultureInfo culture)
    {
        Culture = culture;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}
