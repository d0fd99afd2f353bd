/*
 * A MAUI resource dictionary whose entries come from its XAML, compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace BelnoVio.Styles;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class StyleResourcesDictionary : ResourceDictionary
{
    public StyleResourcesDictionary()
    {
        // Loads the XAML-defined resources; the dictionary would otherwise stay empty.
        InitializeComponent();
    }
}
