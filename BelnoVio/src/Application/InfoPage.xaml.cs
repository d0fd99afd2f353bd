/*
 * Binds the view model, then loads the page's XAML layout.
 */
using BelnoVio.Application.ViewModels;

namespace BelnoVio.Application;

public partial class InfoPage : ContentPage
{
	public InfoPage(InfoPageViewModel viewModel)
	{
		BindingContext = viewModel;
		InitializeComponent();
	}
}
