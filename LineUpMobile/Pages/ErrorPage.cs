using LineUpMobile.Models.Static;
using LineUpMobile.Services;
using System;
using Xamarin.Forms;

namespace LineUpMobile.Pages
{
    /// <summary>
    /// Shows why the app cannot open its main screen; Retry checks the connection again.
    /// </summary>
    public class ErrorPage : ContentPage
    {
        public ErrorPage(Exception exception) : this(ExceptionHandler.Handle(exception)) { }

        public ErrorPage(string message)
        {
            Title = StringResource.AnErrorOccurred;
            Button retryButton = new Button { Text = StringResource.Retry };
            retryButton.Clicked += (sender, args) => App.ResetStackBackToMainPage();
            Content = new StackLayout
            {
                Padding = 10,
                Children = { new Label { Text = message }, retryButton }
            };
        }
    }
}
