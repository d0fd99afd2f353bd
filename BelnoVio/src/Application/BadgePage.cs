/*
 * Binds the given view model to a page without content.
 */
using BelnoVio.Application.ViewModels;

namespace BelnoVio.Application;

public class BadgePage : ContentPage
{
	public BadgePage(BadgePageViewModel viewModel)
	{
		BindingContext = viewModel;
	}
}
