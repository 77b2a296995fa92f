/*
 * Keeps the list of reviews for the reviews page. It starts loading them when built, replaces the
 * list on each load, and opens the add-review popup, loading again whenever that popup leaves the
 * screen.
 */
using LineUpMobile.DAL.Reviews;
using LineUpMobile.Models.Data;
using LineUpMobile.Models.Static;
using LineUpMobile.Services;
using LineUpMobile.Views;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LineUpMobile.ViewModels
{
    internal sealed class ReviewsViewModel : BaseViewModel
    {
        ReviewsRepository reviewsRepository;
        ObservableCollection<Review> reviews;

        public ReviewsViewModel()
        {
            reviewsRepository = new ReviewsRepository();
            AddReviewCommand = new Command(async () => await AddReview());
            // The constructor cannot await, so it starts the load through async void and returns;
            // Reviews stays null until the first answer arrives.
            InitializeViewModel();
        }

        async void InitializeViewModel()
        {
            await GetReviews();
        }

        public Command AddReviewCommand { get; set; }

        public ObservableCollection<Review> Reviews
        {
            get { return reviews; }
            set { reviews = value; OnPropertyChanged(); }
        }

        public async Task GetReviews()
        {
            try
            {
                IsBusy = true;
                // The whole collection is replaced, so the change is raised for Reviews itself and
                // not for single items.
                Reviews = await reviewsRepository.GetReviews();
            }
            catch (Exception ex)
            {
                // On failure Reviews keeps its last value, which is null on the first load.
                await Application.Current.MainPage.DisplayAlert(StringResource.AnErrorOccurred, ExceptionHandler.Handle(ex), StringResource.Ok);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Opens the AddReview popup; the list is loaded again when the popup closes.
        /// </summary>
        async Task AddReview()
        {
            AddReview addReview = new AddReview();
            // The handler belongs to this popup alone, so the list is fetched once per popup, also
            // when the popup closes without a post.
            addReview.Disappearing += async (sender, args) => await GetReviews();
            await Application.Current.MainPage.Navigation.PushPopupAsync(addReview, true);
        }
    }
}
