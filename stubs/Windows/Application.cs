// Stand-in for the Windows Runtime: the application, its window, package, activation, resources,
// local data, dialogs, settings pane and print-task settings. What a person would see or answer is
// done by the host (StandIn.Host) and printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml
{
    public class Application
    {
        public Application()
        {
            Application.Current = this;
        }

        public event SuspendingEventHandler Suspending;

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        /// <summary>
        /// Starts the program in the stand-in host: the UI thread, the window, the application
        /// object, its activation from the command line, then the person's commands from standard input.
        /// </summary>
        public static void Start(ApplicationInitializationCallback callback)
        {
            StandIn.Host.Run(callback, Environment.GetCommandLineArgs().Skip(1).ToArray());
        }

        public static void LoadComponent(object component, Uri resourceLocator, ComponentResourceLocation componentResourceLocation)
        {
            Markup.XamlLoader.LoadComponent(component, resourceLocator);
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        protected virtual void OnActivated(IActivatedEventArgs args)
        {
        }

        internal void Launch(LaunchActivatedEventArgs args)
        {
            this.OnLaunched(args);
        }

        internal void Activate(IActivatedEventArgs args)
        {
            this.OnActivated(args);
        }

        internal void RaiseSuspending(SuspendingEventArgs args)
        {
            this.Suspending?.Invoke(this, args);
        }
    }

    /// <summary>
    /// The one window: its content is the root of the live tree and has the window's size.
    /// </summary>
    public sealed class Window
    {
        private UIElement content;

        internal Window(CoreDispatcher dispatcher, double width, double height)
        {
            this.Dispatcher = dispatcher;
            this.Bounds = new Rect(0, 0, width, height);
        }

        public event WindowSizeChangedEventHandler SizeChanged;

        public static Window Current { get; internal set; }

        public CoreDispatcher Dispatcher { get; }

        public Rect Bounds { get; private set; }

        public UIElement Content
        {
            get
            {
                return this.content;
            }

            set
            {
                UIElement old = this.content;
                this.content = value;
                if (old != null && old != value)
                {
                    old.IsWindowRoot = false;
                    old.SetParent(null);
                }

                if (value != null)
                {
                    value.IsWindowRoot = true;
                    value.SetParent(null);
                }
            }
        }

        /// <summary>
        /// This stub's body is empty, so calling Activate changes nothing here. On the platform,
        /// Window.Activate brings the window to the foreground and gives it focus.
        /// </summary>
        public void Activate()
        {
        }

        internal void Resize(double width, double height)
        {
            this.Bounds = new Rect(0, 0, width, height);
            this.SizeChanged?.Invoke(this, new WindowSizeChangedEventArgs(new Size(width, height)));
        }
    }
}

namespace Windows.ApplicationModel
{
    public struct PackageVersion
    {
        public ushort Major { get; set; }

        public ushort Minor { get; set; }

        public ushort Build { get; set; }

        public ushort Revision { get; set; }
    }

    public sealed class PackageId
    {
        internal PackageId(PackageVersion version)
        {
            this.Version = version;
        }

        public PackageVersion Version { get; }
    }

    /// <summary>
    /// The package, read from Package.appxmanifest beside the program.
    /// </summary>
    public sealed class Package
    {
        private static Package current;

        private Package(PackageId id, string[] languages)
        {
            this.Id = id;
            this.Languages = languages;
        }

        public static Package Current
        {
            get
            {
                if (Package.current == null)
                {
                    XDocument manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Package.appxmanifest"));
                    XElement identity = manifest.Descendants().First(e => e.Name.LocalName == "Identity");
                    ushort[] parts = ((string)identity.Attribute("Version")).Split('.').Select(ushort.Parse).ToArray();
                    PackageVersion version = new PackageVersion { Major = parts[0], Minor = parts[1], Build = parts[2], Revision = parts[3] };
                    string[] languages = manifest.Descendants().Where(e => e.Name.LocalName == "Resource" && e.Attribute("Language") != null).Select(e => (string)e.Attribute("Language")).ToArray();
                    Package.current = new Package(new PackageId(version), languages);
                }

                return Package.current;
            }
        }

        public PackageId Id { get; }

        /// <summary>
        /// The languages the package has resources for, the default first.
        /// </summary>
        internal string[] Languages { get; }
    }

    public sealed class SuspendingDeferral
    {
        private readonly TaskCompletionSource<bool> completion;

        internal SuspendingDeferral(TaskCompletionSource<bool> completion)
        {
            this.completion = completion;
        }

        public void Complete()
        {
            this.completion.TrySetResult(true);
        }
    }

    public sealed class SuspendingOperation
    {
        internal List<Task> Deferrals { get; } = new List<Task>();

        public SuspendingDeferral GetDeferral()
        {
            TaskCompletionSource<bool> completion = new TaskCompletionSource<bool>();
            this.Deferrals.Add(completion.Task);
            return new SuspendingDeferral(completion);
        }
    }

    public sealed class SuspendingEventArgs
    {
        internal SuspendingEventArgs(SuspendingOperation operation)
        {
            this.SuspendingOperation = operation;
        }

        public SuspendingOperation SuspendingOperation { get; }
    }
}

namespace Windows.ApplicationModel.Activation
{
    public enum ActivationKind
    {
        PrintTaskSettings = 1009,
    }

    /// <summary>
    /// On the platform, IActivatedEventArgs declares Kind, PreviousExecutionState and SplashScreen.
    /// In this stub the interface has no members, so code that holds only the interface cannot read
    /// the activation kind.
    /// </summary>
    public interface IActivatedEventArgs
    {
    }

    public sealed class LaunchActivatedEventArgs : IActivatedEventArgs
    {
        internal LaunchActivatedEventArgs(string arguments)
        {
            this.Arguments = arguments;
        }

        public string Arguments { get; }
    }

    public sealed class PrintTaskSettingsActivatedEventArgs : IActivatedEventArgs
    {
        internal PrintTaskSettingsActivatedEventArgs(Windows.Devices.Printers.Extensions.PrintTaskConfiguration configuration)
        {
            this.Configuration = configuration;
        }

        public Windows.Devices.Printers.Extensions.PrintTaskConfiguration Configuration { get; }

        public ActivationKind Kind
        {
            get { return ActivationKind.PrintTaskSettings; }
        }
    }
}

namespace Windows.Devices.Printers.Extensions
{
    /// <summary>
    /// The print dialog's "more settings" session: its printer extension context is the printer
    /// driver's session (the printers stand-in), and SaveRequested comes when the person saves.
    /// </summary>
    public sealed class PrintTaskConfiguration
    {
        internal PrintTaskConfiguration(object printerExtensionContext)
        {
            this.PrinterExtensionContext = printerExtensionContext;
        }

        public event TypedEventHandler<PrintTaskConfiguration, PrintTaskConfigurationSaveRequestedEventArgs> SaveRequested;

        public object PrinterExtensionContext { get; }

        internal void RaiseSaveRequested(PrintTaskConfigurationSaveRequestedEventArgs args)
        {
            this.SaveRequested?.Invoke(this, args);
        }
    }

    public sealed class PrintTaskConfigurationSaveRequestedEventArgs
    {
        internal PrintTaskConfigurationSaveRequestedEventArgs(PrintTaskConfigurationSaveRequest request)
        {
            this.Request = request;
        }

        public PrintTaskConfigurationSaveRequest Request { get; }
    }

    public sealed class PrintTaskConfigurationSaveRequest
    {
        internal bool Saved { get; private set; }

        /// <summary>
        /// Hands the settings of the context to the driver, which keeps them for the printer.
        /// </summary>
        public void Save(object printerExtensionContext)
        {
            global::Printers.PrintDriverContext context = (global::Printers.PrintDriverContext)printerExtensionContext;
            context.Save();
            this.Saved = true;
            StandIn.Host.Print("print settings saved: " + context.QueueName);
        }
    }
}

namespace Windows.ApplicationModel.Resources
{
    /// <summary>
    /// Reads Strings/&lt;language&gt;/Resources.resw beside the program; a missing key gives "".
    /// </summary>
    public sealed class ResourceLoader
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        private ResourceLoader(string language)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Strings", language, "Resources.resw");
            if (!File.Exists(path))
            {
                path = Path.Combine(AppContext.BaseDirectory, "Strings", Package.Current.Languages[0], "Resources.resw");
            }

            foreach (XElement data in XDocument.Load(path).Root.Elements("data"))
            {
                this.strings[(string)data.Attribute("name")] = (string)data.Element("value") ?? string.Empty;
            }
        }

        public static ResourceLoader GetForViewIndependentUse()
        {
            return new ResourceLoader(Windows.Globalization.ApplicationLanguages.Languages[0]);
        }

        public string GetString(string resource)
        {
            string value;
            return resource != null && this.strings.TryGetValue(resource, out value) ? value : string.Empty;
        }
    }
}

namespace Windows.Globalization
{
    /// <summary>
    /// The app's language: the person's language (the IJPU_LANGUAGE environment variable) when the
    /// package has resources for it, else the manifest's default language.
    /// </summary>
    public static class ApplicationLanguages
    {
        public static IReadOnlyList<string> Languages
        {
            get
            {
                string language = Environment.GetEnvironmentVariable("IJPU_LANGUAGE");
                return new[] { !string.IsNullOrEmpty(language) && Package.Current.Languages.Contains(language) ? language : Package.Current.Languages[0] };
            }
        }
    }
}

namespace Windows.Storage
{
    public sealed class StorageFolder
    {
        internal StorageFolder(string path)
        {
            Directory.CreateDirectory(path);
            this.Path = path;
        }

        public string Path { get; }
    }

    /// <summary>
    /// Settings values, kept in a JSON file and written on every change.
    /// </summary>
    public sealed class ApplicationDataContainerSettings : IPropertySet
    {
        private readonly string file;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal ApplicationDataContainerSettings(string file)
        {
            this.file = file;
            if (File.Exists(file))
            {
                foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                {
                    // The platform's settings keep each value's type, but values read back from
                    // the file here come in only three kinds. A JSON string comes back as a
                    // string, and any JSON number comes back as an Int32, where GetInt32 throws
                    // for a fraction or a value outside Int32's range. Everything else becomes a
                    // bool that is true only for JSON true, so a stored null, array or object
                    // returns as false.
                    this.values[pair.Key] = pair.Value.ValueKind == JsonValueKind.String ? pair.Value.GetString()
                        : pair.Value.ValueKind == JsonValueKind.Number ? (object)pair.Value.GetInt32()
                        : pair.Value.ValueKind == JsonValueKind.True;
                }
            }
        }

        public object this[string key]
        {
            get
            {
                lock (this.values)
                {
                    object value;
                    return this.values.TryGetValue(key, out value) ? value : null;
                }
            }

            set
            {
                lock (this.values)
                {
                    this.values[key] = value;
                    this.save();
                }
            }
        }

        public ICollection<string> Keys
        {
            get { return this.values.Keys; }
        }

        public ICollection<object> Values
        {
            get { return this.values.Values; }
        }

        public int Count
        {
            get { return this.values.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(string key, object value)
        {
            this[key] = value;
        }

        public void Add(KeyValuePair<string, object> item)
        {
            this[item.Key] = item.Value;
        }

        public bool Remove(string key)
        {
            lock (this.values)
            {
                bool removed = this.values.Remove(key);
                this.save();
                return removed;
            }
        }

        public bool Remove(KeyValuePair<string, object> item)
        {
            return this.Remove(item.Key);
        }

        public void Clear()
        {
            lock (this.values)
            {
                this.values.Clear();
                this.save();
            }
        }

        public bool ContainsKey(string key)
        {
            lock (this.values)
            {
                return this.values.ContainsKey(key);
            }
        }

        public bool Contains(KeyValuePair<string, object> item)
        {
            return this.ContainsKey(item.Key);
        }

        public bool TryGetValue(string key, out object value)
        {
            lock (this.values)
            {
                return this.values.TryGetValue(key, out value);
            }
        }

        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, object>>)this.values).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return this.values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void save()
        {
            Directory.CreateDirectory(global::System.IO.Path.GetDirectoryName(this.file));
            File.WriteAllText(this.file, JsonSerializer.Serialize(this.values));
        }
    }

    public sealed class ApplicationDataContainer
    {
        internal ApplicationDataContainer(string file)
        {
            this.Values = new ApplicationDataContainerSettings(file);
        }

        public IPropertySet Values { get; }
    }

    /// <summary>
    /// The app's data, in the folder the IJPU_LOCAL_FOLDER environment variable names (by default
    /// IJPU under the user's local application data).
    /// </summary>
    public sealed class ApplicationData
    {
        private static ApplicationData current;

        private ApplicationData(string root)
        {
            this.LocalFolder = new StorageFolder(global::System.IO.Path.Combine(root, "LocalState"));
            this.LocalSettings = new ApplicationDataContainer(global::System.IO.Path.Combine(root, "Settings", "settings.json"));
        }

        public static ApplicationData Current
        {
            get
            {
                if (ApplicationData.current == null)
                {
                    string root = Environment.GetEnvironmentVariable("IJPU_LOCAL_FOLDER");
                    if (string.IsNullOrEmpty(root))
                    {
                        root = global::System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IJPU");
                    }

                    ApplicationData.current = new ApplicationData(root);
                }

                return ApplicationData.current;
            }
        }

        public StorageFolder LocalFolder { get; }

        public ApplicationDataContainer LocalSettings { get; }

        internal static void Reset()
        {
            ApplicationData.current = null;
        }
    }
}

namespace Windows.UI.Popups
{
    public delegate void UICommandInvokedHandler(IUICommand command);

    public interface IUICommand
    {
        object Id { get; set; }

        UICommandInvokedHandler Invoked { get; set; }

        string Label { get; set; }
    }

    public sealed class UICommand : IUICommand
    {
        public UICommand(string label)
        {
            this.Label = label;
        }

        public UICommand(string label, UICommandInvokedHandler action)
        {
            this.Label = label;
            this.Invoked = action;
        }

        public object Id { get; set; }

        public UICommandInvokedHandler Invoked { get; set; }

        public string Label { get; set; }
    }

    /// <summary>
    /// A message box answered by the host: with the answer it was given, else the default command.
    /// The answer's handler runs, and the dialog completes once that handler has finished.
    /// </summary>
    public sealed class MessageDialog
    {
        public MessageDialog(string content)
        {
            this.Content = content;
        }

        public string Content { get; set; }

        public IList<IUICommand> Commands { get; } = new List<IUICommand>();

        public uint DefaultCommandIndex { get; set; }

        public IAsyncOperation<IUICommand> ShowAsync()
        {
            TaskCompletionSource<IUICommand> completion = new TaskCompletionSource<IUICommand>(TaskCreationOptions.RunContinuationsAsynchronously);
            Windows.UI.Xaml.Window.Current.Dispatcher.Post(() =>
            {
                // As on the platform, the dialog completes once its command's handler returns.
                IUICommand answer = StandIn.Host.AnswerDialog(this);
                answer.Invoked?.Invoke(answer);
                completion.SetResult(answer);
            });
            return completion.Task.AsAsyncOperation();
        }
    }
}

namespace Windows.UI.ApplicationSettings
{
    public sealed class SettingsCommand : IUICommand
    {
        public SettingsCommand(object settingsCommandId, string label, UICommandInvokedHandler handler)
        {
            this.Id = settingsCommandId;
            this.Label = label;
            this.Invoked = handler;
        }

        public object Id { get; set; }

        public UICommandInvokedHandler Invoked { get; set; }

        public string Label { get; set; }
    }

    public sealed class SettingsPaneCommandsRequest
    {
        public IList<SettingsCommand> ApplicationCommands { get; } = new List<SettingsCommand>();
    }

    public sealed class SettingsPaneCommandsRequestedEventArgs
    {
        public SettingsPaneCommandsRequest Request { get; } = new SettingsPaneCommandsRequest();
    }

    /// <summary>
    /// The settings pane: the host opens it, which asks the app for its commands.
    /// </summary>
    public sealed class SettingsPane
    {
        private static SettingsPane current;

        public event TypedEventHandler<SettingsPane, SettingsPaneCommandsRequestedEventArgs> CommandsRequested;

        public static SettingsPane GetForCurrentView()
        {
            if (SettingsPane.current == null)
            {
                SettingsPane.current = new SettingsPane();
            }

            return SettingsPane.current;
        }

        internal static IList<SettingsCommand> Open()
        {
            SettingsPaneCommandsRequestedEventArgs args = new SettingsPaneCommandsRequestedEventArgs();
            SettingsPane pane = SettingsPane.current;
            if (pane != null)
            {
                pane.CommandsRequested?.Invoke(pane, args);
            }

            return args.Request.ApplicationCommands;
        }

        internal static void Reset()
        {
            SettingsPane.current = null;
        }
    }
}
