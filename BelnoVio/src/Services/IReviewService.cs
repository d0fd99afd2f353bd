/*
 * Declares one call that launches a review.
 */
namespace BelnoVio.Services;

public interface IReviewService
{
    void LaunchReview();

}
