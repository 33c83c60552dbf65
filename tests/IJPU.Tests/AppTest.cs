using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using StandIn;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selnevel.IJ.IJPU.Tests
{
    /// <summary>
    /// Runs the program in the stand-in host with its own data folder and printers file.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected const string XK500 = "Selnevel XK-500 series";
        protected const string MP240 = "Selnevel MP-240 series";
        protected const string LX100 = "Selnevel LX-100 series";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "ijpu-tests", Guid.NewGuid().ToString("N"));

        protected AppTest()
        {
            Directory.CreateDirectory(this.folder);
            Environment.SetEnvironmentVariable("IJPU_LOCAL_FOLDER", Path.Combine(this.folder, "data"));
            Environment.SetEnvironmentVariable("IJPU_PRINTERS_FILE", this.PrintersFile);
        }

        protected string PrintersFile
        {
            get { return Path.Combine(this.folder, "printers.json"); }
        }

        protected string LocalFolder
        {
            get { return Path.Combine(this.folder, "data", "LocalState"); }
        }

        protected static object Page
        {
            get { return Host.CurrentPage; }
        }

        /// <summary>
        /// Installs these printers of the sample file, each changed by the edit when one is given.
        /// </summary>
        protected void Install(params string[] queueNames)
        {
            this.Install(queueNames, null);
        }

        protected void Install(string[] queueNames, Action<JsonObject> edit)
        {
            JsonObject sample = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "printers.json"))).AsObject();
            JsonArray printers = new JsonArray();
            foreach (string name in queueNames)
            {
                JsonObject printer = sample["printers"].AsArray().First(p => (string)p["queueName"] == name).DeepClone().AsObject();
                edit?.Invoke(printer);
                printers.Add(printer);
            }

            File.WriteAllText(this.PrintersFile, new JsonObject { ["printers"] = printers }.ToJsonString());
        }

        protected void Start(params string[] args)
        {
            Host.Start(p => new App(), args);
        }

        protected static void WaitForPage(string pageName)
        {
            Host.WaitUntil(() => Window.Current.Content is Frame frame && frame.Content != null && frame.Content.GetType().Name == pageName && Host.IsLoaded((UIElement)frame.Content), pageName);
        }

        /// <summary>
        /// The named element of the page shown.
        /// </summary>
        protected static T Find<T>(string name)
            where T : class
        {
            return Host.Invoke(() => (T)((FrameworkElement)Host.CurrentPage).FindName(name));
        }

        protected static string Text(string name)
        {
            return Host.Invoke(() => ((TextBlock)((FrameworkElement)Host.CurrentPage).FindName(name)).Text);
        }

        /// <summary>
        /// Whether the element has loaded and takes input itself: shown, hit-test visible and enabled.
        /// A page that blocks its input while it loads turns these off on its panels and controls.
        /// </summary>
        protected static bool TakesInput(UIElement element)
        {
            return Host.IsLoaded(element) && Host.Invoke(() => element.Visibility == Visibility.Visible && element.IsHitTestVisible && (element as Control)?.IsEnabled != false);
        }

        /// <summary>
        /// The menu's tiles, once the menu has built them and has finished loading: until then it
        /// blocks the input of its tiles' panel and of its buttons.
        /// </summary>
        protected static UserControl[] Tiles()
        {
            Host.WaitUntil(
                () => Host.CurrentPage is FrameworkElement page && page.FindName("mainPanel") is Panel panel && panel.Children.Any(c => c is UserControl) && TakesInput(panel)
                    && page.FindName("printerSelectionButton") is UIElement button && TakesInput(button),
                "the menu tiles taking input");
            return Host.Invoke(() => Find<Panel>("mainPanel").Children.OfType<UserControl>().ToArray());
        }

        /// <summary>
        /// The titles of the tiles the menu shows now.
        /// </summary>
        protected static string[] TileTitles()
        {
            return Host.Invoke(() => Find<Panel>("mainPanel").Children.OfType<UserControl>().Select(t => ((TextBlock)t.FindName("buttonNameTextBlock")).Text).ToArray());
        }

        /// <summary>
        /// Presses and releases the pointer on the menu tile of that title.
        /// </summary>
        protected static void TapTile(string title)
        {
            UserControl tile = Tiles().First(t => Host.Invoke(() => ((TextBlock)t.FindName("buttonNameTextBlock")).Text) == title);
            Assert.True(Host.PointerPress(tile));
            Assert.True(Host.PointerRelease(tile));
        }

        /// <summary>
        /// The printer selection page's combo box, once the page has filled it and chosen a printer:
        /// the end of its load.
        /// </summary>
        protected static ComboBox Selection()
        {
            WaitForPage("PrinterSelectionPage");
            ComboBox combo = Find<ComboBox>("printerSelectionCombobox");
            Host.WaitUntil(() => combo.SelectedIndex >= 0 && TakesInput(combo) && TakesInput(Find<Button>("okButton")), "the printers to choose from");
            return combo;
        }

        protected static bool Printed(string line)
        {
            return Host.Output.Contains(line);
        }

        protected static string Resource(string key)
        {
            return App.Resources.GetString(key);
        }

        public void Dispose()
        {
            Host.Stop();
            try
            {
                Directory.Delete(this.folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
