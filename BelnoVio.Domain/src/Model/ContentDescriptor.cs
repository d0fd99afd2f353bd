/*
 * Plain data holder describing one content item by its tag, image and integer score.
 */
namespace BelnoVio.Domain.Model
{
    public class ContentDescriptor
    {
        public string Tag { get; set; }
        public string Image { get; set; }
        public int Score { get; set; }

        public ContentDescriptor(string tag, string image, int score)
        {
            Tag = tag;
            Image = image;
            Score = score;
        }
        /// <summary>
        /// Leaves Tag and Image null and Score zero until they are set.
        /// </summary>
        public ContentDescriptor()
        {
        }
    }
}
