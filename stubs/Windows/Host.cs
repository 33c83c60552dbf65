// Stand-in for the Windows Runtime: the host's part, in one place. It starts the program (the UI
// thread, the window, the application and its activation from the command line) and does what the
// person at the machine would: taps, clicks, keys, pointer presses, typing, selecting, toggling,
// resizing, answering dialogs, the settings pane, saving print settings, suspension. It prints one
// line for each thing a person would see. The start (Application.Start) and the tests go through it;
// the start reads the person's commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Devices.Input;
using Windows.Devices.Printers.Extensions;
using Windows.System;
using Windows.UI.ApplicationSettings;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;

namespace StandIn
{
    public static class Host
    {
        private static readonly object gate = new object();
        private static readonly List<string> output = new List<string>();
        private static readonly List<Uri> launched = new List<Uri>();
        private static readonly List<Exception> errors = new List<Exception>();
        private static readonly Queue<string> dialogAnswers = new Queue<string>();
        private static CoreDispatcher dispatcher;
        private static Thread uiThread;
        private static PrintTaskConfiguration printTask;
        private static IList<SettingsCommand> settingsCommands = new List<SettingsCommand>();

        /// <summary>
        /// Every line printed so far in this run.
        /// </summary>
        public static IReadOnlyList<string> Output
        {
            get
            {
                lock (Host.gate)
                {
                    return Host.output.ToArray();
                }
            }
        }

        /// <summary>
        /// Every address the program handed to the Launcher.
        /// </summary>
        public static IReadOnlyList<Uri> Launched
        {
            get
            {
                lock (Host.gate)
                {
                    return Host.launched.ToArray();
                }
            }
        }

        /// <summary>
        /// Exceptions that escaped to the UI thread.
        /// </summary>
        public static IReadOnlyList<Exception> Errors
        {
            get
            {
                lock (Host.gate)
                {
                    return Host.errors.ToArray();
                }
            }
        }

        /// <summary>
        /// The page the window shows, when its content is a frame.
        /// </summary>
        public static object CurrentPage
        {
            get { return Host.Invoke(() => (Window.Current.Content as ContentControl)?.Content); }
        }

        /// <summary>
        /// The start: runs the program on a new UI thread, then does the person's commands read from
        /// standard input, one a line, each once the UI thread is idle again. quit or the end of
        /// input unloads the pages and ends the run.
        /// </summary>
        public static void Run(ApplicationInitializationCallback callback, string[] args)
        {
            Host.Start(callback, args);
            Host.WaitIdle();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Host.command(line);
                Host.WaitIdle();
            }

            Host.Stop();
        }

        /// <summary>
        /// Starts the program on a new UI thread and returns once it is activated.
        /// </summary>
        public static void Start(ApplicationInitializationCallback callback, params string[] args)
        {
            Host.prepare(callback, args);
            Host.uiThread = new Thread(Host.dispatcher.Run) { IsBackground = true, Name = "UI thread" };
            Host.uiThread.Start();
            Host.Invoke(() => true);
        }

        /// <summary>
        /// Closes the window's content (pages unload) and stops the UI thread.
        /// </summary>
        public static void Stop()
        {
            if (Host.dispatcher == null)
            {
                return;
            }

            try
            {
                Host.Invoke(() => Window.Current.Content = null);
                Host.Invoke(() => true);
            }
            finally
            {
                Host.dispatcher.Stop();
                Host.uiThread?.Join(TimeSpan.FromSeconds(10));
                Host.dispatcher = null;
                Host.uiThread = null;
                Windows.Storage.ApplicationData.Reset();
            }
        }

        /// <summary>
        /// Whether the element has loaded (its Loaded event was raised) and not unloaded since.
        /// </summary>
        public static bool IsLoaded(UIElement element)
        {
            return Host.Invoke(() => element.IsLoaded);
        }

        public static T Invoke<T>(Func<T> function)
        {
            return Host.dispatcher.Invoke(function);
        }

        public static void Invoke(Action action)
        {
            Host.dispatcher.Invoke(() =>
            {
                action();
                return true;
            });
        }

        /// <summary>
        /// Waits until the condition, checked on the UI thread, holds; fails on a timeout or when an
        /// exception escaped to the UI thread.
        /// </summary>
        public static void WaitUntil(Func<bool> condition, string what, int timeoutMilliseconds = 10000)
        {
            if (Host.dispatcher.HasThreadAccess)
            {
                throw new InvalidOperationException("WaitUntil is called from the UI thread.");
            }

            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            while (true)
            {
                if (Host.Errors.Count > 0)
                {
                    throw new InvalidOperationException("The program failed while waiting for " + what + ": " + Host.Errors[0], Host.Errors[0]);
                }

                if (Host.Invoke(condition))
                {
                    return;
                }

                if (DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException("Timed out waiting for " + what + ". Output:\n" + string.Join("\n", Host.Output));
                }

                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Waits until the UI thread has had nothing to do, and no work has waited for the thread
        /// pool, for a while.
        /// </summary>
        public static void WaitIdle(int quietMilliseconds = 300)
        {
            DateTime quietSince = DateTime.UtcNow;
            DateTime deadline = DateTime.UtcNow.AddSeconds(20);
            while (DateTime.UtcNow - quietSince < TimeSpan.FromMilliseconds(quietMilliseconds) && DateTime.UtcNow < deadline)
            {
                if (Host.dispatcher.IsBusy || ThreadPool.PendingWorkItemCount > 0)
                {
                    quietSince = DateTime.UtcNow;
                }

                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// What the print dialog does for "more settings": activates the app with the print-task
        /// settings of that printer, whose driver session is the printer extension context.
        /// </summary>
        public static void ActivatePrintTaskSettings(string printerName)
        {
            global::Printers.PrintDriverContext context = global::Printers.PrinterStore.OpenDriver(printerName);
            if (context == null)
            {
                Host.Print("print task settings: no printer named " + printerName);
                return;
            }

            Host.printTask = new PrintTaskConfiguration(context);
            Host.Invoke(() => Application.Current.Activate(new PrintTaskSettingsActivatedEventArgs(Host.printTask)));
        }

        /// <summary>
        /// The person saves in the print dialog: SaveRequested is raised off the UI thread, as the
        /// print dialog does. True when the app saved.
        /// </summary>
        public static bool SavePrintTaskSettings()
        {
            PrintTaskConfigurationSaveRequest request = new PrintTaskConfigurationSaveRequest();
            Task.Run(() => Host.printTask.RaiseSaveRequested(new PrintTaskConfigurationSaveRequestedEventArgs(request))).Wait();
            return request.Saved;
        }

        public static void Suspend()
        {
            SuspendingOperation operation = new SuspendingOperation();
            Host.Invoke(() => Application.Current.RaiseSuspending(new SuspendingEventArgs(operation)));
            Task.WaitAll(operation.Deferrals.ToArray(), TimeSpan.FromSeconds(5));
            Host.Print("suspended");
        }

        public static void Resize(double width, double height)
        {
            Host.Invoke(() => Window.Current.Resize(width, height));
        }

        /// <summary>
        /// The answers (command labels) the next dialogs get, in order.
        /// </summary>
        public static void AnswerDialogs(params string[] labels)
        {
            lock (Host.gate)
            {
                foreach (string label in labels)
                {
                    Host.dialogAnswers.Enqueue(label);
                }
            }
        }

        /// <summary>
        /// Opens the settings pane and returns the labels of the app's commands.
        /// </summary>
        public static string[] OpenSettingsPane()
        {
            Host.settingsCommands = Host.Invoke(SettingsPane.Open);
            string[] labels = Host.settingsCommands.Select(c => c.Label).ToArray();
            Host.Print("settings pane: " + string.Join(", ", labels));
            return labels;
        }

        public static void InvokeSettingsCommand(string label)
        {
            SettingsCommand command = Host.settingsCommands.First(c => c.Label == label);
            Host.Invoke(() => command.Invoked(command));
        }

        public static bool Tap(UIElement element)
        {
            return Host.input(element, target =>
            {
                TappedRoutedEventArgs args = new TappedRoutedEventArgs();
                UIElement.RaiseRouted(Host.hitTarget(target), e => e.RaiseTapped(args));
            });
        }

        public static bool Click(ButtonBase button)
        {
            return Host.input(button, target =>
            {
                ToggleButton toggle = button as ToggleButton;
                if (toggle != null)
                {
                    toggle.IsChecked = toggle is RadioButton ? true : !(toggle.IsChecked ?? false);
                }

                button.RaiseClick();
            });
        }

        public static bool PointerPress(UIElement element, PointerDeviceType device = PointerDeviceType.Mouse)
        {
            return Host.pointer(element, "PointerPressed", device);
        }

        public static bool PointerRelease(UIElement element, PointerDeviceType device = PointerDeviceType.Mouse)
        {
            return Host.pointer(element, "PointerReleased", device);
        }

        public static bool KeyDown(UIElement element, VirtualKey key)
        {
            return Host.input(element, target =>
            {
                KeyRoutedEventArgs args = new KeyRoutedEventArgs(key);
                UIElement.RaiseRouted(Host.hitTarget(target), e => e.RaiseKeyDown(args));
            });
        }

        public static bool KeyUp(UIElement element, VirtualKey key)
        {
            return Host.input(element, target =>
            {
                KeyRoutedEventArgs args = new KeyRoutedEventArgs(key);
                UIElement.RaiseRouted(Host.hitTarget(target), e => e.RaiseKeyUp(args));
            });
        }

        /// <summary>
        /// Focuses the control by keyboard.
        /// </summary>
        public static bool Focus(Control control)
        {
            return Host.input(control, target => control.Focus(FocusState.Keyboard));
        }

        /// <summary>
        /// Moves the focus out of the app's controls: the focused one gets LostFocus.
        /// </summary>
        public static void ClearFocus()
        {
            Host.Invoke(() =>
            {
                Control focused = Control.Focused;
                if (focused != null)
                {
                    Control.Focused = null;
                    focused.FocusState = FocusState.Unfocused;
                    UIElement.RaiseRouted(focused, e => e.RaiseLostFocus(new RoutedEventArgs()));
                }
            });
        }

        /// <summary>
        /// Focuses the box and types the text over what it held, one character at a time.
        /// </summary>
        public static bool Type(TextBox textBox, string text)
        {
            return Host.input(textBox, target =>
            {
                textBox.Focus(FocusState.Keyboard);
                if (text.Length == 0)
                {
                    textBox.Text = string.Empty;
                }

                for (int i = 1; i <= text.Length; i++)
                {
                    textBox.Text = text.Substring(0, i);
                    textBox.SelectionStart = textBox.Text.Length;
                }
            });
        }

        public static bool Select(Selector selector, object item)
        {
            return Host.input(selector, target => selector.SelectedItem = item);
        }

        public static bool Toggle(ToggleSwitch toggleSwitch)
        {
            return Host.input(toggleSwitch, target => toggleSwitch.IsOn = !toggleSwitch.IsOn);
        }

        internal static void Print(string line)
        {
            lock (Host.gate)
            {
                Host.output.Add(line);
            }

            Console.WriteLine(line);
        }

        internal static void RecordLaunch(Uri uri)
        {
            lock (Host.gate)
            {
                Host.launched.Add(uri);
            }

            Host.Print("launched: " + uri.OriginalString);
        }

        internal static IUICommand AnswerDialog(MessageDialog dialog)
        {
            string answer = null;
            lock (Host.gate)
            {
                if (Host.dialogAnswers.Count > 0)
                {
                    answer = Host.dialogAnswers.Dequeue();
                }
            }

            IUICommand command;
            if (answer == null)
            {
                command = dialog.Commands.Count == 0 ? new UICommand("Close") : dialog.Commands[(int)dialog.DefaultCommandIndex];
            }
            else
            {
                command = dialog.Commands.FirstOrDefault(c => c.Label == answer);
                if (command == null)
                {
                    throw new InvalidOperationException("The dialog \"" + dialog.Content + "\" has no command " + answer + ".");
                }
            }

            Host.Print("dialog: " + dialog.Content + " [" + string.Join(" | ", dialog.Commands.Select(c => c.Label)) + "] -> " + command.Label);
            return command;
        }

        /// <summary>
        /// The text an element shows, for the line printed when it appears.
        /// </summary>
        internal static string DescribeText(UIElement element)
        {
            List<string> texts = new List<string>();
            Host.collectText(element, texts);
            return texts.Count == 0 ? string.Empty : ": " + string.Join(" / ", texts);
        }

        private static void collectText(DependencyObject node, List<string> texts)
        {
            TextBlock textBlock = node as TextBlock;
            if (textBlock != null && textBlock.Text.Length > 0)
            {
                texts.Add(textBlock.Text);
            }

            ContentControl content = node as ContentControl;
            if (content != null && content.Content is string && ((string)content.Content).Length > 0)
            {
                texts.Add((string)content.Content);
            }

            if (node != null)
            {
                foreach (DependencyObject child in node.InheritanceChildren)
                {
                    Host.collectText(child, texts);
                }
            }
        }

        private static void prepare(ApplicationInitializationCallback callback, string[] args)
        {
            lock (Host.gate)
            {
                Host.output.Clear();
                Host.launched.Clear();
                Host.errors.Clear();
                Host.dialogAnswers.Clear();
            }

            CoreDispatcher next = new CoreDispatcher();
            next.UnhandledException += exception =>
            {
                lock (Host.gate)
                {
                    Host.errors.Add(exception);
                }

                Console.Error.WriteLine("Unhandled exception on the UI thread: " + exception);
            };
            Host.dispatcher = next;
            Host.printTask = null;
            Host.settingsCommands = new List<SettingsCommand>();
            Control.Focused = null;
            Windows.Storage.ApplicationData.Reset();
            SettingsPane.Reset();
            Window.Current = new Window(next, 1366, 768);
            next.Post(() =>
            {
                callback(new ApplicationInitializationCallbackParams());
                if (args.Length >= 2 && args[0] == "--print-task-settings")
                {
                    Host.ActivatePrintTaskSettings(args[1]);
                }
                else
                {
                    Application.Current.Launch(new LaunchActivatedEventArgs(string.Join(" ", args)));
                }
            });
        }

        /// <summary>
        /// Input reaches an element only when it and every element above it are shown, hit-test
        /// visible and enabled, in the live tree.
        /// </summary>
        private static bool input(UIElement element, Action<UIElement> act)
        {
            return Host.Invoke(() =>
            {
                if (!Host.takesInput(element))
                {
                    Host.Print("input ignored: " + element.GetType().Name + " " + ((element as FrameworkElement)?.Name ?? string.Empty));
                    return false;
                }

                if (!element.IsLive)
                {
                    throw new InvalidOperationException("The element is not shown.");
                }

                act(element);
                return true;
            });
        }

        /// <summary>
        /// Whether input reaches the element: it and every element above it are shown, hit-test
        /// visible and enabled.
        /// </summary>
        private static bool takesInput(UIElement element)
        {
            for (DependencyObject node = element; node != null; node = node.InheritanceParent)
            {
                UIElement uiElement = node as UIElement;
                Control control = node as Control;
                if ((uiElement != null && (uiElement.Visibility != Visibility.Visible || !uiElement.IsHitTestVisible)) || (control != null && !control.IsEnabled))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool pointer(UIElement element, string name, PointerDeviceType device)
        {
            return Host.input(element, target =>
            {
                PointerRoutedEventArgs args = new PointerRoutedEventArgs(new Pointer(device));
                UIElement.RaiseRouted(Host.hitTarget(target), e => e.RaisePointer(name, args));
            });
        }

        /// <summary>
        /// A user control is hit on its content, whose events bubble up to it.
        /// </summary>
        private static UIElement hitTarget(UIElement element)
        {
            UserControl userControl = element as UserControl;
            while (userControl != null && userControl.Content != null)
            {
                element = userControl.Content;
                userControl = element as UserControl;
            }

            return element;
        }

        /// <summary>
        /// Does one of the person's commands (the README lists them); arguments with spaces are in
        /// double quotes. A command or element that isn't there is said in one line.
        /// </summary>
        private static void command(string line)
        {
            List<string> words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
            VirtualKey key;
            double width;
            double height;
            switch (words.Count == 0 ? string.Empty : words[0] + " " + (words.Count - 1))
            {
                case "":
                    break;
                case "show 0":
                    Host.Invoke(Host.show);
                    break;
                case "tap 1":
                    Host.withInput<UIElement>(words[1], e => Host.Tap(e));
                    break;
                case "click 1":
                    Host.withInput<ButtonBase>(words[1], b => Host.Click(b));
                    break;
                case "press 1":
                    Host.withInput<UIElement>(words[1], e => Host.PointerPress(e) && Host.PointerRelease(e));
                    break;
                case "key 2":
                    if (!Enum.TryParse(words[2], true, out key))
                    {
                        Host.Print("no key " + words[2]);
                        break;
                    }

                    Host.withInput<UIElement>(words[1], e => Host.KeyDown(e, key) && Host.KeyUp(e, key));
                    break;
                case "select 2":
                    Host.withInput<Selector>(words[1], selector =>
                    {
                        object item = Host.Invoke(() => selector.Items.FirstOrDefault(i => i.ToString().StartsWith(words[2], StringComparison.Ordinal)));
                        if (item == null)
                        {
                            Host.Print("no item " + words[2] + " in " + words[1]);
                            return false;
                        }

                        return Host.Select(selector, item);
                    });
                    break;
                case "type 2":
                    Host.withInput<TextBox>(words[1], t => Host.Type(t, words[2]));
                    break;
                case "toggle 1":
                    Host.withInput<ToggleSwitch>(words[1], t => Host.Toggle(t));
                    break;
                case "unfocus 0":
                    Host.ClearFocus();
                    break;
                case "answer 1":
                    Host.AnswerDialogs(words[1]);
                    break;
                case "resize 2":
                    if (!double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out width) || !double.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out height))
                    {
                        Host.Print("not a size: " + words[1] + " " + words[2]);
                        break;
                    }

                    Host.Resize(width, height);
                    break;
                case "settings 0":
                    Host.OpenSettingsPane();
                    break;
                case "settings 1":
                    if (!Host.settingsCommands.Any(c => c.Label == words[1]))
                    {
                        Host.Print("no settings command " + words[1] + " (settings lists them)");
                        break;
                    }

                    Host.InvokeSettingsCommand(words[1]);
                    break;
                case "save 0":
                    if (Host.printTask == null)
                    {
                        Host.Print("no print settings to save: start with --print-task-settings");
                    }
                    else if (!Host.SavePrintTaskSettings())
                    {
                        Host.Print("print settings not saved");
                    }

                    break;
                case "suspend 0":
                    Host.Suspend();
                    break;
                default:
                    Host.Print("unknown command: " + line.Trim() + " (commands: show, tap P, click P, press P, key P KEY, select P \"ITEM\", type P \"TEXT\", toggle P, unfocus, answer \"LABEL\", resize W H, settings, settings \"LABEL\", save, suspend, quit)");
                    break;
            }
        }

        /// <summary>
        /// Does the input on the element the path names once it takes input, or as it is after a few
        /// seconds (a page still loading keeps its controls blocked), so a piped session prints the
        /// same on every run.
        /// </summary>
        private static void withInput<T>(string path, Func<T, bool> act)
            where T : UIElement
        {
            UIElement element = null;
            DateTime deadline = DateTime.UtcNow.AddSeconds(5);
            while (!Host.Invoke(() => (element = Host.find(path)) != null && Host.takesInput(element)) && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(50);
            }

            T target = element as T;
            if (target == null)
            {
                Host.Print(element == null ? "no element " + path : path + " is a " + element.GetType().Name + ", not a " + typeof(T).Name);
                return;
            }

            act(target);
        }

        /// <summary>
        /// The shown element a path names, or null: segments joined by '/', each an x:Name looked up
        /// in the element before it (the first in the page), Type#i (the i-th shown element of that
        /// type) or ~text (the innermost tile or button whose shown text starts with that text).
        /// </summary>
        private static UIElement find(string path)
        {
            UIElement element = Host.CurrentPage as UIElement;
            foreach (string segment in path.Split('/'))
            {
                int hash = segment.LastIndexOf('#');
                int index;
                if (element == null)
                {
                    return null;
                }

                if (segment.StartsWith("~", StringComparison.Ordinal))
                {
                    List<UIElement> matches = Host.shown(element).Where(e => Host.isButton(e) && Host.DescribeText(e).StartsWith(": " + segment.Substring(1), StringComparison.Ordinal)).ToList();
                    element = matches.FirstOrDefault(m => !matches.Any(inner => inner != m && Host.isInside(inner, m)));
                }
                else if (hash > 0 && int.TryParse(segment.Substring(hash + 1), out index))
                {
                    element = Host.shown(element).Where(e => e.GetType().Name == segment.Substring(0, hash)).ElementAtOrDefault(index);
                }
                else
                {
                    element = (element as FrameworkElement)?.FindName(segment) as UIElement;
                }
            }

            return element != null && element.IsLive ? element : null;
        }

        /// <summary>
        /// Prints the page shown: one line for each shown element that shows text or takes input, in
        /// tree order, with its x:Name, its kind and its text or state.
        /// </summary>
        private static void show()
        {
            UIElement page = Host.CurrentPage as UIElement;
            foreach (UIElement element in page == null ? Enumerable.Empty<UIElement>() : Host.shown(page))
            {
                string name = (element as FrameworkElement)?.Name;
                string text = Host.describe(element);
                Control control = element as Control;
                if (text != null && !Host.inButton(element))
                {
                    Host.Print("  " + (string.IsNullOrEmpty(name) ? string.Empty : name + " ") + element.GetType().Name + text + (control != null && !control.IsEnabled ? " (disabled)" : string.Empty));
                }
            }
        }

        /// <summary>
        /// What an element shows (after ": "), or null when it shows no text and takes no input.
        /// </summary>
        private static string describe(UIElement element)
        {
            TextBlock textBlock = element as TextBlock;
            TextBox textBox = element as TextBox;
            Selector selector = element as Selector;
            ToggleSwitch toggleSwitch = element as ToggleSwitch;
            RadioButton radioButton = element as RadioButton;
            WebView webView = element as WebView;
            if (textBlock != null)
            {
                return textBlock.Text.Length == 0 ? null : ": " + textBlock.Text;
            }
            else if (textBox != null)
            {
                return ": \"" + textBox.Text + "\"";
            }
            else if (selector != null)
            {
                return ": " + string.Join(" | ", selector.Items) + " (selected: " + (selector.SelectedItem ?? "none") + ")";
            }
            else if (toggleSwitch != null)
            {
                return ": " + (toggleSwitch.Header == null ? string.Empty : toggleSwitch.Header + ": ") + (toggleSwitch.IsOn ? "on" : "off");
            }
            else if (radioButton != null)
            {
                return Host.DescribeText(radioButton) + (radioButton.IsChecked == true ? " (checked)" : " (not checked)");
            }
            else if (webView != null)
            {
                return ": " + webView.Source;
            }

            return Host.isButton(element) ? Host.DescribeText(element) : null;
        }

        /// <summary>
        /// The shown elements under a node, in tree order, with the content of its open flyouts.
        /// </summary>
        private static IEnumerable<UIElement> shown(DependencyObject node)
        {
            FrameworkElement element = node as FrameworkElement;
            IEnumerable<DependencyObject> flyouts = element == null ? Enumerable.Empty<DependencyObject>() : element.OwnedFlyouts.Where(f => f.IsOpen);
            foreach (DependencyObject child in node.InheritanceChildren.Concat(flyouts))
            {
                UIElement childElement = child as UIElement;
                if (childElement != null)
                {
                    if (childElement.Visibility != Visibility.Visible)
                    {
                        continue;
                    }

                    yield return childElement;
                }

                foreach (UIElement inner in Host.shown(child))
                {
                    yield return inner;
                }
            }
        }

        /// <summary>
        /// A tile or button: a button, or a user control its XAML makes a tab stop.
        /// </summary>
        private static bool isButton(DependencyObject node)
        {
            return node is ButtonBase || (node is UserControl && ((UserControl)node).IsTabStop);
        }

        /// <summary>
        /// Whether the element is part of a tile or button (its caption), not counting open flyouts.
        /// </summary>
        private static bool inButton(UIElement element)
        {
            for (DependencyObject node = element.InheritanceParent; node != null && !(node is FlyoutBase); node = node.InheritanceParent)
            {
                if (Host.isButton(node))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool isInside(DependencyObject node, DependencyObject ancestor)
        {
            while (node != null && node != ancestor)
            {
                node = node.InheritanceParent;
            }

            return node != null;
        }
    }
}
