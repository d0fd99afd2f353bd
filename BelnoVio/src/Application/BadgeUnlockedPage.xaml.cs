/*
 * Builds a XAML page bound to the view model supplied through its constructor.
 */
using CommunityToolkit.Maui.Core;
using BelnoVio.Application.ViewModels;
using BelnoVio.Localization;
using BelnoVio.Styles;
using Microsoft.Extensions.DependencyInjection;

namespace BelnoVio.Application;
public partial class BadgeUnlockedPage : ContentPage
{
	public BadgeUnlockedPage(BadgeUnlockedPageViewModel viewModel)
	{
		// Assigned before InitializeComponent, so bindings in the markup resolve against this view
		// model as they load.
		BindingContext = viewModel;
        InitializeComponent();
	}
}
