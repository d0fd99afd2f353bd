/*
 * Contract for reading content descriptors: the full list synchronously, or one for a given score
 * asynchronously.
 */
namespace BelnoVio.Domain.Contracts.Services
{
    using BelnoVio.Domain.Model;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IDataService
    {

        IList<ContentDescriptor> Get();
        Task<ContentDescriptor> GetContentByScoreAsync(int score);
    }
}
