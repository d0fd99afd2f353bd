/*
 * A favourite item carrying only its name, empty until set.
 */
namespace BelnoVio.Models
{
    public class FavouriteContent
    {
        public string Name { get; set; } = "";
    }
}
