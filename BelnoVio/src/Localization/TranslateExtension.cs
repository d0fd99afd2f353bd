namespace BelnoVio.Localization;

/// <summary>
/// {localization:Translate Name=Key} or {localization:Translate Key}: the key's text in the
/// current language, changing with it.
/// </summary>
[ContentProperty(nameof(Name))]
public class TranslateExtension : IMarkupExtension<BindingBase>
{
    public string Name { get; set; } = "";

    public BindingBase ProvideValue(IServiceProvider serviceProvider)
    {
        return new Binding($"[{Name}]", BindingMode.OneWay, source: LocalizationResourceManager.Instance);
    }

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
}
