/*
 * Exposes a list of favourites, with asynchronous calls to load it and to add or remove entries.
 */
namespace BelnoVio.Application.Contracts.Services;

public interface IFavouriteService
{
    public List<Models.FavouriteContent> Favourites { get; }

    public Task LoadAsync();
    public Task Add(Models.FavouriteContent subject);
    public Task Remove(Models.FavouriteContent subject);
}
