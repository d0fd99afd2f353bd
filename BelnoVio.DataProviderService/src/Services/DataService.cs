/*
 * Serves the content catalogue and picks the entry that fits a given score, running that scan on a
 * thread-pool task.
 */
using BelnoVio.Domain.Contracts.Services;
using BelnoVio.Domain.Model;
using System.Collections.Generic;
using System.Linq;
using BelnoVio.DataProviderService.Constants;
using System.Threading.Tasks;

namespace BelnoVio.DataProviderService.Services
{
    public class DataService : IDataService
    {
        private IList<ContentDescriptor> _tags = new List<ContentDescriptor>();

        public DataService()
        {
            _tags = AppContentConstants.Tags;
        }

        public IList<ContentDescriptor> Get()
        {
            return _tags;
        }

        public Task<ContentDescriptor> GetContentByScoreAsync(int score)
        {
            return Task.Run(() =>
            {
                // Starting from the first entry means a score below every threshold still returns
                // it, while an empty list gives null.
                ContentDescriptor descriptor = _tags.FirstOrDefault();

                foreach (var content in _tags)
                {
                    // Later matches overwrite earlier ones, so with ascending scores an input of
                    // 30 ends on the entry at 25.
                    if (content.Score <= score)
                    {
                        descriptor = content;
                    }
                }

                return descriptor;
            });

        }
    }
}
