/*
 * Backs the popup form for a new review. The view binds Title, Content and StarSelectedIndex.
 * AddReviewCommand turns them into a Review, checks it locally, posts it with the signed-in user's
 * token and closes the popups; otherwise it shows an alert and leaves the form open.
 */
using LineUpMobile.DAL.Reviews;
using LineUpMobile.Models.Data;
using LineUpMobile.Models.Static;
using LineUpMobile.Services;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LineUpMobile.ViewModels
{
    internal sealed class AddReviewViewModel : BaseViewModel
    {
        ReviewsRepository reviewsRepository;
        int starSelectedIndex = -1;
        string title = "", content = "";

        public AddReviewViewModel()
        {
            reviewsRepository = new ReviewsRepository();
            AddReviewCommand = new Command(async () => await AddReview());
        }

        public Command AddReviewCommand { get; set; }

        /// <summary>
        /// The picker's choices; a picked index maps to a star count through this list.
        /// </summary>
        public List<int> Stars { get; } = new List<int> { 1, 2, 3, 4, 5 };

        /// <summary>
        /// -1 while no star count is picked.
        /// </summary>
        public int StarSelectedIndex
        {
            get { return starSelectedIndex; }
            set { starSelectedIndex = value; OnPropertyChanged(); }
        }

        public string Title
        {
            get { return title; }
            set { title = value; OnPropertyChanged(); }
        }

        public string Content
        {
            get { return content; }
            set { content = value; OnPropertyChanged(); }
        }

        async Task AddReview()
        {
            try
            {
                IsBusy = true;
                // No pick (-1) gives 0 stars instead of an index error; picking the third choice,
                // index 2, gives Stars[2] = 3.
                Review review = new Review
                {
                    Title = Title,
                    Content = Content,
                    Stars = StarSelectedIndex < 0 ? 0 : Stars[StarSelectedIndex]
                };
                if (review.IsValid())
                {
                    await reviewsRepository.PostReview(review, App.Token);
                    // Reached only after the post returns without throwing; closing the popup
                    // fires its Disappearing, on which ReviewsViewModel reloads the list.
                    await Application.Current.MainPage.Navigation.PopAllPopupAsync();
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert(StringResource.PleaseComplete, review.GetValidationErrors(), StringResource.Ok);
                }
            }
            catch (Exception ex)
            {
                // Any exception from building or posting the review ends here as an alert, and the
                // form stays open for another try.
                await Application.Current.MainPage.DisplayAlert(StringResource.AnErrorOccurred, ExceptionHandler.Handle(ex), StringResource.Ok);
            }
            IsBusy = false;
        }
    }
}
