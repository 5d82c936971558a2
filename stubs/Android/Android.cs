// Stand-in for the Android system: only what the Droid files name (Context, Activity,
// ActivityAttribute, Bundle, the Android.Widget namespace), and the launcher, whose Main starts
// the activity marked MainLauncher = true and hands the typed lines to the screen.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Android.Content
{
    public class Context { }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Widget
{
    // No widget is used yet: this keeps the namespace that AdMobRenderer names.
    static class Widgets { }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Content.Context
    {
        protected virtual void OnCreate(OS.Bundle savedInstanceState) { }
        internal void Create() => OnCreate(null);
    }

    public static class Launcher
    {
        /// <summary>
        /// The optional first argument is the device's screen height.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                Acr.DeviceInfo.DeviceInfo.Hardware.ScreenHeight = int.Parse(args[0]);
            }
            Run(Console.In, Console.Out);
        }

        /// <summary>
        /// Starts the MainLauncher activity on the screen's UI thread; the app closes at the end of
        /// the input or on back from its first page.
        /// </summary>
        public static void Run(TextReader input, TextWriter output)
        {
            var type = typeof(Launcher).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var activity = (Activity)Activator.CreateInstance(type);
            Xamarin.Forms.Platform.Android.Screen.Run(activity.Create, input, output);
        }
    }
}
