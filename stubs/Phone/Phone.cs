// Stand-in for an Android phone with Xamarin.Forms' Android platform (no Android workload is here).
// It is a plain terminal phone: it runs the app on one main thread, prints the screen as text after
// every input and reads the user's taps and typing as input lines (the README lists the words).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;

namespace StandIn
{
    public sealed class Phone : IPlatformServices, ISystemResourcesProvider
    {
        readonly BlockingCollection<Action> mainQueue = new BlockingCollection<Action>();
        readonly List<AlertArguments> alerts = new List<AlertArguments>();
        readonly MainThreadContext context;
        readonly Thread mainThread = Thread.CurrentThread;
        List<Page> shown = new List<Page>();
        Application app;

        public Phone()
        {
            context = new MainThreadContext(this);
        }

        /// <summary>
        /// Starts the platform on this thread, loads the app and answers input lines until
        /// "quit" or the end of the input.
        /// </summary>
        public void Run(Func<Application> loadApplication)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            // The app's own folder, which Android always has: Environment.SpecialFolder.Personal.
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            Device.PlatformServices = this;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => alerts.Add(alert));
            app = loadApplication();
            app.SendStart();
            Settle();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line.Trim());
                try
                {
                    Input(line.Trim());
                }
                catch (InvalidOperationException e)
                {
                    Console.WriteLine("! " + e.Message);
                }
                Settle();
            }
        }

        void Input(string line)
        {
            string word = line.Split(' ')[0], rest = line.Substring(word.Length).Trim();
            switch (word)
            {
                case "tap": Tap(rest); break;
                case "type":
                    int colon = rest.IndexOf(':');
                    string field = colon < 0 ? rest : rest.Substring(0, colon).Trim();
                    Find<InputView>(view => view.Placeholder == field, "field " + field).Text = rest.Substring(colon + 1).Trim();
                    break;
                case "pick":
                    Picker picker = Find<Picker>(view => view.Items.Contains(rest), "item " + rest);
                    picker.SelectedIndex = picker.Items.IndexOf(rest);
                    break;
                case "back": Back(); break;
                case "sleep": app.SendSleep(); break;
                case "resume": app.SendResume(); break;
                // The phone's flight mode, which Plugin.Connectivity reads as PHONE_OFFLINE.
                case "offline": Environment.SetEnvironmentVariable("PHONE_OFFLINE", "1"); break;
                case "online": Environment.SetEnvironmentVariable("PHONE_OFFLINE", null); break;
                default: throw new InvalidOperationException("unknown input: " + word);
            }
        }

        void Tap(string name)
        {
            if (alerts.Count > 0)
            {
                AlertArguments alert = alerts[0];
                if (name != alert.Accept && name != alert.Cancel)
                    throw new InvalidOperationException("the alert asks: " + string.Join(" / ", new[] { alert.Accept, alert.Cancel }.Where(choice => choice != null)));
                alerts.RemoveAt(0);
                alert.SetResult(name == alert.Accept);
                return;
            }
            TabbedPage tabs = Uncovered().OfType<TabbedPage>().FirstOrDefault();
            Page tab = tabs?.Children.FirstOrDefault(child => child.Title == name);
            ToolbarItem item = Uncovered().SelectMany(page => page.ToolbarItems).FirstOrDefault(toolbarItem => toolbarItem.Text == name);
            if (tab != null)
                tabs.CurrentPage = tab;
            else if (item != null)
                ((IMenuItemController)item).Activate();
            else
            {
                View view = Find<View>(candidate => (candidate is Button || Tapper(candidate) != null) && Name(candidate) == name, name);
                if (view is Button button)
                    ((IButtonController)button).SendClicked();
                else
                    Tapper(view).SendTapped(view);
            }
        }

        /// <summary>The pages whose tabs and toolbar can be tapped: none while a popup covers them.</summary>
        IEnumerable<Page> Uncovered()
        {
            return NavigationExtensions.PopupStack.Count > 0 ? Enumerable.Empty<Page>() : shown;
        }

        async void Back()
        {
            if (NavigationExtensions.PopupStack.Count > 0)
                await app.MainPage.Navigation.PopAllPopupAsync();
            else
                app.MainPage.SendBackButtonPressed();
        }

        /// <summary>
        /// The pages on the screen: the main page, each container's current page, then the open
        /// popups, the last on top.
        /// </summary>
        List<Page> OnScreen()
        {
            var pages = new List<Page>();
            for (Page page = app.MainPage; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
                pages.Add(page);
            pages.AddRange(NavigationExtensions.PopupStack);
            return pages;
        }

        /// <summary>
        /// Runs the main thread until the work that the input started has finished or an alert
        /// asks, telling each page as it comes on or leaves the screen, then prints the screen.
        /// </summary>
        void Settle()
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(30);
            while (true)
            {
                while (mainQueue.TryTake(out Action action))
                    action();
                List<Page> pages = OnScreen();
                foreach (Page page in Enumerable.Reverse(shown).Except(pages))
                    page.SendDisappearing();
                foreach (Page page in pages.Except(shown))
                {
                    page.IsPlatformEnabled = true;
                    page.SendAppearing();
                }
                shown = pages;
                if (mainQueue.Count > 0)
                    continue;
                TimeSpan left = deadline - DateTime.UtcNow;
                if (alerts.Count > 0 || context.Operations == 0 || left <= TimeSpan.Zero || !mainQueue.TryTake(out Action next, left))
                    break;
                next();
            }
            Print();
        }

        void Print()
        {
            var screen = new StringBuilder("----------------------------------------\n");
            TabbedPage tabs = shown.OfType<TabbedPage>().FirstOrDefault();
            if (tabs != null)
                screen.AppendLine("tabs: " + string.Join(" | ", tabs.Children.Select(child => child == tabs.CurrentPage ? "[" + child.Title + "]" : child.Title)));
            Page top = shown.Last();
            screen.AppendLine(top is PopupPage ? "popup:" : "title: " + top.Title);
            List<ToolbarItem> items = Uncovered().SelectMany(page => page.ToolbarItems).ToList();
            if (items.Count > 0)
                screen.AppendLine("toolbar: " + string.Join(" ", items.Select(item => "[" + item.Text + "]")));
            foreach (Element element in Visible(top))
                PrintView(element, screen);
            foreach (AlertArguments alert in alerts.Take(1))
                screen.AppendLine($"ALERT {alert.Title}: {alert.Message?.Trim()}\n  [{alert.Accept}] [{alert.Cancel}]".Replace(" []", ""));
            Console.Write(screen.ToString());
        }

        static void PrintView(Element element, StringBuilder screen)
        {
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text): screen.AppendLine("  " + label.Text); break;
                case Entry entry when entry.IsPassword: screen.AppendLine($"  <{entry.Placeholder}: {new string('*', entry.Text?.Length ?? 0)}>"); break;
                case InputView field: screen.AppendLine($"  <{field.Placeholder}: {field.Text}>"); break;
                case Picker picker: screen.AppendLine($"  pick ({string.Join(", ", picker.Items)}): {picker.SelectedItem ?? "none"}"); break;
                case Button button: screen.AppendLine("  [" + button.Text + "]"); break;
                case WebView webView: screen.AppendLine("  web: " + (webView.Source as UrlWebViewSource)?.Url); break;
                case ActivityIndicator indicator when indicator.IsRunning: screen.AppendLine("  (busy)"); break;
                case Map map:
                    if (map.VisibleRegion != null)
                        screen.AppendLine($"  map: centre {map.VisibleRegion.Center.Latitude}, {map.VisibleRegion.Center.Longitude}, radius {map.VisibleRegion.Radius.Meters:0} m");
                    foreach (Pin pin in map.Pins)
                        screen.AppendLine($"  pin: {pin.Label} ({pin.Position.Latitude}, {pin.Position.Longitude})");
                    break;
                case View view when Tapper(view) != null: screen.AppendLine("  (" + Name(view) + ")"); break;
            }
        }

        /// <summary>The element and its visible descendants, in order; a tappable view is one item.</summary>
        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            if (element is View view && Tapper(view) != null)
                yield break;
            foreach (Element child in ((IElementController)element).LogicalChildren)
                foreach (Element descendant in Visible(child))
                    yield return descendant;
        }

        static TapGestureRecognizer Tapper(View view)
        {
            return view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
        }

        /// <summary>A view's text, or an image's file name, or the first of these inside it.</summary>
        static string Name(Element element)
        {
            switch (element)
            {
                case Button button: return button.Text;
                case Label label: return label.Text;
                case Image image: return (image.Source as FileImageSource)?.File;
                default: return ((IElementController)element).LogicalChildren.Select(Name).FirstOrDefault(name => name != null);
            }
        }

        T Find<T>(Func<T, bool> match, string what) where T : Element
        {
            T found = Visible(shown.Last()).OfType<T>().FirstOrDefault(match);
            if (found == null)
                throw new InvalidOperationException("not on the screen: " + what);
            return found;
        }

        // IPlatformServices: what Xamarin.Forms asks of the platform.

        public bool IsInvokeRequired => Thread.CurrentThread != mainThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// This is always Light here, unlike the Android platform, which reports the phone's dark
        /// or light setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            mainQueue.Add(action);
        }

        public Ticker CreateTicker()
        {
            return new InstantTicker(this);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        /// <summary>A terminal has one text size.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            // Xamarin.Forms on Android gives each NamedSize its own size; here every named size
            // gives 14.
            return 14;
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return new HttpClient().GetStreamAsync(uri, cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            // This throws here, unlike the Android platform, which returns the app's isolated
            // storage.
            throw new NotSupportedException("the stand-in phone has no isolated storage");
        }

        /// <summary>Another app would open the address; the phone prints it.</summary>
        public void OpenUriAction(Uri uri)
        {
            Console.WriteLine("opens " + uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Delay(interval).ContinueWith(delay => BeginInvokeOnMainThread(() =>
            {
                if (callback())
                    StartTimer(interval, callback);
            }));
        }

        public void QuitApplication()
        {
            Environment.Exit(0);
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Every view measures as zero here, unlike Android, which measures the native control.
            return new SizeRequest(Size.Zero);
        }

        public IResourceDictionary GetSystemResources()
        {
            // This is empty here, unlike Android, whose dictionary holds the Device.Styles text
            // styles, so those style keys find no style.
            return new ResourceDictionary();
        }

        /// <summary>
        /// The main thread's context: continuations run on the phone's loop, and the app's async
        /// void work is counted so that the phone knows when an input's work has finished.
        /// </summary>
        sealed class MainThreadContext : SynchronizationContext
        {
            readonly Phone phone;
            public int Operations;

            public MainThreadContext(Phone phone)
            {
                this.phone = phone;
            }

            public override void Post(SendOrPostCallback callback, object state)
            {
                phone.BeginInvokeOnMainThread(() => callback(state));
            }

            public override void OperationStarted()
            {
                Interlocked.Increment(ref Operations);
            }

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref Operations);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        /// <summary>Ends every animation at its next tick, as the terminal draws no motion.</summary>
        sealed class InstantTicker : Ticker
        {
            readonly Phone phone;
            bool enabled;

            public InstantTicker(Phone phone)
            {
                this.phone = phone;
            }

            protected override void EnableTimer()
            {
                enabled = true;
                phone.BeginInvokeOnMainThread(Tick);
            }

            protected override void DisableTimer()
            {
                enabled = false;
            }

            void Tick()
            {
                if (!enabled)
                    return;
                // int.MaxValue milliseconds outruns any animation's length, so each one ends at
                // once; Android's ticker sends the real elapsed time on every frame.
                SendSignals(int.MaxValue);
                phone.BeginInvokeOnMainThread(Tick);
            }
        }
    }
}
