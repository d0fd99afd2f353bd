using BelnoVio.Styles;
using BelnoVio.Application.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Media;

namespace BelnoVio.Application;

public partial class LevelUpPage : ContentPage
{
	/// <summary>
	/// The view model comes in through the constructor and becomes the binding context that this
	/// page's XAML bindings read from.
	/// </summary>
	public LevelUpPage(LevelUpPageViewModel viewModel)
	{
		BindingContext = viewModel;
		InitializeComponent();
	}
}
