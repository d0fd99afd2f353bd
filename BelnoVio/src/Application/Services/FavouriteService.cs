/*
 * Keeps an in-memory list of favourites and persists it as JSON in the platform secure storage
 * under one fixed key. LoadAsync replaces the list with the stored copy. Add and Remove change the
 * list, then write the whole list back. Entries are matched by Name, so a second entry with the
 * same name is not added.
 */
namespace BelnoVio.Application.Services;

public class FavouriteService : Contracts.Services.IFavouriteService
{
    /// <summary>
    /// Key under which the serialized list is written and read back.
    /// </summary>
    private string _storagetoken = "fav_oauth_token";

    private List<Models.FavouriteContent> _favourites = new List<Models.FavouriteContent>();
    public List<Models.FavouriteContent> Favourites
    {
        get => _favourites;
    }

    public FavouriteService()
    {
    }

    private async Task SaveToStorageAsync()
    {
        if (_favourites is not null)
        {
            var json = System.Text.Json.JsonSerializer.Serialize(_favourites);
            await Microsoft.Maui.Storage.SecureStorage.Default.SetAsync(_storagetoken, json);
        }
    }

    private async Task LoadFromStorageAsync()
    {
        var result = await Microsoft.Maui.Storage.SecureStorage.Default.GetAsync(_storagetoken);
        // When nothing has been stored yet, GetAsync gives null and the current list, empty at
        // start, is kept.
        if (result is not null)
        {
            // Stored JSON of "null" deserializes to null, which becomes an empty list.
            _favourites = System.Text.Json.JsonSerializer.Deserialize<List<Models.FavouriteContent>>(result) ?? new();
        }
    }

    public async Task LoadAsync()
    {
        await LoadFromStorageAsync();
    }

    public async Task Add(Models.FavouriteContent subject)
    {
        if (!_favourites!.Any(x => x.Name == subject.Name))
        {
            _favourites?.Add(subject);
            await SaveToStorageAsync();
        }
    }

    public async Task Remove(Models.FavouriteContent subject)
    {
        if (_favourites!.Any(x => x.Name == subject.Name))
        {
            _favourites?.RemoveAll(x => x.Name == subject.Name);
            await SaveToStorageAsync();
        }
    }

}
