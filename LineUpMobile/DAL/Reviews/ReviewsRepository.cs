using LineUpMobile.Helpers;
using LineUpMobile.Models.Authentication;
using LineUpMobile.Models.Data;
using LineUpMobile.Models.Static;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace LineUpMobile.DAL.Reviews
{
    internal sealed class ReviewsRepository : BaseHttpRepository, IReviewsRepository
    {
        public ReviewsRepository() { }

        /// <summary>
        /// Anonymous GET. A "null" body deserializes to null rather than to an empty collection.
        /// </summary>
        public async Task<ObservableCollection<Review>> GetReviews()
        {
            using (HttpClient client = DefaultHttpClient)
            {
                var response = await client.GetAsync(ApiUrlEndpoint.Reviews);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<ObservableCollection<Review>>(content);
                }
                else
                {
                    // there's an error when calling the endpoint, we will create an api exception
                    // in this exception we will have the message and the data to get the error that occured
                    throw Utility.CreateApiException(response);
                }
            }
        }

        /// <summary>
        /// A null token makes AuthenticatedHttpClient throw before any request. The token stays on
        /// this repository after the call.
        /// </summary>
        public async Task PostReview(Review review, Token token)
        {
            // add the athentication header
            Token = token;
            using (HttpClient client = AuthenticatedHttpClient)
            {
                // Sent as form fields, not JSON. ReviewerName and DateCreated are not sent.
                var reviewValues = new Dictionary<string, string>
                    {
                    {"content", review.Content},
                    {"title", review.Title },
                    {"stars", review.Stars.ToString() }
                    };
                FormUrlEncodedContent formContent = new FormUrlEncodedContent(reviewValues);
                var response = await client.PostAsync(ApiUrlEndpoint.Reviews, formContent);
                if (!response.IsSuccessStatusCode)
                {
                    // there's an error when calling the endpoint, we will create an api exception
                    // in this exception we will have the message and the data to get the error that occured
                    throw Utility.CreateApiException(response);
                }
            }
        }
    }
}
