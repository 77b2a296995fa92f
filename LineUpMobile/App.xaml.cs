/*
 * Holds the app's login state in static fields shared across pages, and builds the root navigation
 * page. On start it restores a session from stored tokens. Login replaces every stored token with
 * the new one, and LogOut deletes them all and resets the flags. The sleeping flag starts true and
 * is cleared once a session is set up; resuming clears it only after initialization.
 */
using LineUpMobile.Helpers;
using LineUpMobile.Models.Authentication;
using LineUpMobile.Models.BaseModels;
using LineUpMobile.Models.Static;
using LineUpMobile.Pages;
using LineUpMobile.Services;
using LineUpMobile.Views;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LineUpMobile {
    public partial class App : Application {
        public static MainMenuTabbedPage MainMenuTabbedPage = null;
        private static Token token = null;
        private static TokenManager tokenManager = null;
        private static bool isLoggedIn = false;
        private static bool appInitialized = false;
        private static bool sleeping = true;

        public static bool Sleeping {
            get { return sleeping; }
            set { sleeping = value; }
        }

        public App() {
            InitializeComponent();
            // The token manager must exist before OnStart runs, because DetermineAuthentication
            // reads stored tokens through it.
            tokenManager = new TokenManager();
            MainPage = GetMainPage();
        }

        /// <summary>
        /// Checks the network on each call, so rebuilding the root page can switch between the menu
        /// and the connection error page. The page built for a thrown exception gets no colour
        /// settings.
        /// </summary>
        private static NavigationPage GetMainPage() {
            try {
                if (NetworkCheck.Connected()) {
                    return new NavigationPage(new MainMenuTabbedPage()) {
                        BackgroundColor = ColorManager.BackgroundColor,
                        BarTextColor = ColorManager.BarTextColor,
                        BarBackgroundColor = ColorManager.BarBackgroundColor
                    };
                } else {
                    return new NavigationPage(new ErrorPage(StringResource.UnableToConnect)) {
                        BackgroundColor = ColorManager.BackgroundColor,
                        BarTextColor = ColorManager.BarTextColor,
                        BarBackgroundColor = ColorManager.BarBackgroundColor
                    };
                }
            } catch (Exception exception) {
                return new NavigationPage(new ErrorPage(exception));
            }
        }

        public static void ResetStackBackToMainPage() {
            // Replaces the whole navigation stack, which discards any pushed pages.
            Current.MainPage = GetMainPage();
        }

        public static bool AppInitialized {
            get { return appInitialized; }
            set { appInitialized = value; }
        }

        public static bool IsLoggedIn {
            get { return isLoggedIn; }
        }

        public static Token Token {
            get { return token; }
        }

        private static void DetermineAuthentication() {
            List<Token> allTokens = tokenManager.GetTokens();
            // A session is restored only when exactly one valid token is stored. Zero tokens, two
            // or more tokens, or one invalid token all lead to deleting every stored token, so the
            // user stays logged out.
            if (allTokens.Count == 1 && allTokens[0].IsValid()) {
                UpdateLoggedInState(allTokens[0]);
            } else {
                ClearTokens();
            }
        }

        internal static void LogOut() {
            ClearTokens();
            token = null;
            appInitialized = false;
            isLoggedIn = false;
        }

        internal static void ClearTokens() {
            foreach (Token currentToken in tokenManager.GetTokens()) {
                tokenManager.DeleteToken(currentToken.Id);
            }
        }

        internal static void Login(Token tokenToLogIn) {
            // Clearing before saving leaves exactly one stored token, which is the count
            // DetermineAuthentication requires on the next start.
            ClearTokens();
            tokenManager.SaveToken(tokenToLogIn);
            UpdateLoggedInState(tokenToLogIn);
        }

        private static void UpdateLoggedInState(Token tokenToLogIn) {
            token = tokenToLogIn;
            isLoggedIn = true;
            appInitialized = true;
            sleeping = false;
        }

        protected override void OnStart() {
            DetermineAuthentication();
        }

        protected override void OnSleep() {
            Sleeping = true;
        }

        protected override void OnResume() {
            // Before a session is initialized, Sleeping stays true after resume.
            if (AppInitialized) {
                Sleeping = false;
            }
        }
    }
}
