using LineUpMobile.Models.Authentication;
using LineUpMobile.Models.Data;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace LineUpMobile.DAL.Reviews
{
    /// <summary>
    /// Reading reviews is anonymous; posting needs a token whose AccessToken is sent as a bearer
    /// header.
    /// </summary>
    internal interface IReviewsRepository
    { /// <summary>
      /// Gets all reviews
      /// </summary>
      /// <returns>A list of reviews</returns>
        Task<ObservableCollection<Review>> GetReviews();

        /// <summary>
        /// Posts a new review
        /// </summary>
        /// <param name="review">The review to add</param>
        /// <param name="token">The token of the authenticated user</param>
        Task PostReview(Review review, Token token);
    }
}
