/*
 * Plain data holder with the same shape as CategoryDescriptor: a group name and a nullable tag
 * count defaulting to zero.
 */
namespace BelnoVio.Domain.Model
{
    public class GroupDescriptor
    {
        public string Name { get; set; }

        public int? TagsCount { get; set; } = 0;
    }
}
