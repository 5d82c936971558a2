// Stand-in for the Android platform's renderer and the phone's UI thread: a text screen. It shows
// the page on top of the navigation stack as text and takes one command a line: "tap X" (the view
// named X, else the button or toolbar item whose text is X), "row N" (row N of the page's list),
// "back" (the phone's back button). While an alert is up, the line is the text of its button.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Screen
    {
        internal static UiThread UiThread { get; private set; }
        static Application application;
        static Page shown;
        static AlertArguments alert;
        static Dictionary<Element, IVisualElementRenderer> renderers;

        internal static void Show(Application app)
        {
            application = app;
        }

        /// <summary>
        /// Runs start, then the posted work, on this thread. The screen is printed each time the
        /// work runs dry, and the next line is read only once no handler runs or an alert waits.
        /// </summary>
        public static void Run(Action start, TextReader input, TextWriter output)
        {
            var previous = SynchronizationContext.Current;
            var subscriber = new object();
            UiThread = new UiThread();
            SynchronizationContext.SetSynchronizationContext(UiThread);
            (application, shown, alert, renderers) = (null, null, null, new Dictionary<Element, IVisualElementRenderer>());
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, "Xamarin.SendAlert", (page, args) => alert = args);
            try
            {
                UiThread.Post(_ => start(), null);
                while (true)
                {
                    UiThread.RunPosted();
                    if (ShowTopPage())
                        continue;
                    Print(output);
                    if (UiThread.Running > 0 && alert == null)
                    {
                        UiThread.WaitForWork();
                        continue;
                    }
                    output.Write("> ");
                    var line = input.ReadLine();
                    if (line == null)
                        break;
                    if (Console.IsInputRedirected)
                        output.WriteLine(line);
                    if (!Do(line.Trim(), output))
                        break;
                }
            }
            finally
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, "Xamarin.SendAlert");
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// What the platform does for a page it shows: Disappearing to the page it leaves, then
        /// IsPlatformEnabled, Appearing and a renderer for each view that has one registered.
        /// </summary>
        static bool ShowTopPage()
        {
            var top = (application.MainPage as NavigationPage)?.CurrentPage ?? application.MainPage;
            if (top == shown)
                return false;
            if (shown != null)
                ((IPageController)shown).SendDisappearing();
            shown = top;
            application.MainPage.IsPlatformEnabled = top.IsPlatformEnabled = true;
            ((IPageController)top).SendAppearing();
            foreach (var element in All(top).Where(e => !renderers.ContainsKey(e)))
            {
                var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element);
                if (renderer != null)
                {
                    renderers[element] = renderer;
                    renderer.SetElement((VisualElement)element);
                }
            }
            return true;
        }

        static bool Do(string line, TextWriter output)
        {
            if (alert != null)
            {
                var answered = alert;
                if (line != answered.Accept && line != answered.Cancel)
                {
                    output.WriteLine("Press one of the alert's buttons.");
                    return true;
                }
                alert = null;
                answered.SetResult(line == answered.Accept);
                return true;
            }
            if (line.Length == 0)
                return true;
            var words = line.Split(new[] { ' ' }, 2);
            var argument = words.Length > 1 ? words[1].Trim() : "";
            if (words[0] == "back")
                return application.MainPage.SendBackButtonPressed();
            var list = words[0] == "row" ? All(shown).OfType<ListView>().FirstOrDefault() : null;
            if (list != null && int.TryParse(argument, out var row) && row >= 1 && row <= list.TemplatedItems.Count)
                list.NotifyRowTapped(row - 1, list.TemplatedItems[row - 1]);
            else if (words[0] == "tap" && Find(argument) is View view)
                Tap(view);
            else if (words[0] == "tap" && shown.ToolbarItems.FirstOrDefault(t => t.Text == argument) is ToolbarItem item)
                ((IMenuItemController)item).Activate();
            else
                output.WriteLine("Commands: tap NAME or TEXT, row N, back.");
            return true;
        }

        static View Find(string name)
        {
            var views = All(shown).OfType<View>().ToList();
            return views.FirstOrDefault(v => v.StyleId == name) ?? views.OfType<Button>().FirstOrDefault(b => b.Text == name);
        }

        static void Tap(View view)
        {
            var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            if (taps.Count > 0)
                taps.ForEach(t => t.SendTapped(view));
            else if (view is Button button)
                ((IButtonController)button).SendClicked();
        }

        /// <summary>
        /// The page's views in order, a list's rows included.
        /// </summary>
        static IEnumerable<Element> All(Element element)
        {
            var children = element is ListView list ? Rows(list) : ((IElementController)element).LogicalChildren;
            return children.SelectMany(child => new[] { child }.Concat(All(child)));
        }

        static IEnumerable<Element> Rows(ListView list)
        {
            return Enumerable.Range(0, list.TemplatedItems.Count).Select(i => ((ViewCell)list.TemplatedItems[i]).View);
        }

        static void Print(TextWriter output)
        {
            output.WriteLine();
            output.WriteLine("== " + shown.Title + " ==");
            if (shown.ToolbarItems.Count > 0)
                output.WriteLine("toolbar: " + string.Join(" ", shown.ToolbarItems.Select(t => "[" + t.Text + "]")));
            PrintViews(shown, output);
            if (alert != null)
                output.WriteLine("ALERT " + alert.Title + ": " + alert.Message + " " + string.Join(" ", new[] { alert.Accept, alert.Cancel }.Where(b => b != null).Select(b => "[" + b + "]")));
        }

        static void PrintViews(Element element, TextWriter output)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is ListView list)
                {
                    var rows = Rows(list).ToList();
                    for (int i = 0; i < rows.Count; i++)
                        output.WriteLine("row " + (i + 1) + ": " + string.Join(" | ", new[] { rows[i] }.Concat(All(rows[i])).Select(Describe).Where(d => d != null)));
                    continue;
                }
                var description = Describe(child);
                if (description != null)
                    output.WriteLine(description);
                PrintViews(child, output);
            }
        }

        /// <summary>
        /// What a view shows: its x:Name, then its text, image file or colours; null if nothing.
        /// </summary>
        static string Describe(Element element)
        {
            var name = element.StyleId == null ? "" : element.StyleId + " ";
            switch (element)
            {
                case Label label:
                    return name + "\"" + label.Text + "\"";
                case Button button:
                    return name + "[" + button.Text + "]" + Colour(" text ", button.TextColor) + Colour(" border ", button.BorderColor);
                case Image image:
                    return name + "image " + (image.Source as FileImageSource)?.File;
                case BoxView box:
                    return name + "box" + Colour(" ", box.Color);
                case Frame frame:
                    return name + "frame" + Colour(" border ", frame.BorderColor);
                case View view when renderers.TryGetValue(view, out var renderer):
                    return name + renderer.NativeView + " height " + view.HeightRequest;
                case VisualElement visual when visual.BackgroundColor != Color.Default:
                    return name + "background" + Colour(" ", visual.BackgroundColor);
            }
            return null;
        }

        static string Colour(string label, Color colour)
        {
            if (colour == Color.Default)
                return "";
            return label + string.Format("#{0:x2}{1:x2}{2:x2}", (int)Math.Round(colour.R * 255), (int)Math.Round(colour.G * 255), (int)Math.Round(colour.B * 255));
        }
    }

    /// <summary>
    /// The phone's UI thread: posted work runs in order, and the async handlers still running are
    /// counted.
    /// </summary>
    class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        int running;

        public int Running => Volatile.Read(ref running);
        /// <summary>
        /// Unlike the base SynchronizationContext, which queues the callback to the thread pool,
        /// Post here only adds it to the queue; it runs later, in the order posted, when RunPosted
        /// or WaitForWork is called on the thread that loops in Screen.Run.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => work.Add(() => d(state));
        /// <summary>
        /// The base class's OperationStarted and OperationCompleted do nothing; here they raise and
        /// lower the count that Running reads, which async void methods call as they start and
        /// finish.
        /// </summary>
        public override void OperationStarted() => Interlocked.Increment(ref running);
        public override void OperationCompleted() => Interlocked.Decrement(ref running);
        /// <summary>
        /// Returns this same instance, where the base class returns a new plain
        /// SynchronizationContext, so a copy still posts to this queue.
        /// </summary>
        public override SynchronizationContext CreateCopy() => this;

        public void RunPosted()
        {
            while (work.TryTake(out var next))
                next();
        }

        public void WaitForWork() => work.Take()();
    }
}
