/*
 * Binds the settings view model, then builds the page from its XAML.
 */
using BelnoVio.Application.ViewModels;

namespace BelnoVio.Application;

public partial class SettingsPage : ContentPage
{
	public SettingsPage(SettingsPageViewModel viewModel)
	{
		BindingContext = viewModel;
		InitializeComponent();
	}
}
