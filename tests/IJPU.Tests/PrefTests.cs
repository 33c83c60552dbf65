/*
 * Checks the print settings page that the app opens when started with the print-task-settings
 * argument and a queue name. It covers the controls built per group, the conflict message when the
 * driver forces a value, the progress ring blocking input, the copies limits and what saving hands
 * to the driver. The helpers read the main panel, whose child stack panels are the groups.
 * Controls are picked by type name and by index among all controls of that type on the page, so a
 * control added earlier shifts these indexes. After each change, a test waits for the main panel
 * to take input again, which marks the end of the commit.
 */
using System.Linq;
using Printers;
using Selnevel.IJ.IJPU.CommonControl;
using StandIn;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Selnevel.IJ.IJPU.Tests
{
    /// <summary>
    /// The printer's print settings, opened by the print dialog's "more settings".
    /// </summary>
    public class PrefTests : AppTest
    {
        private void openSettings()
        {
            this.Start("--print-task-settings", XK500);
            WaitForPage("Pref");
            Host.WaitUntil(() => Find<StackPanel>("mainPanel").Children.Count > 0 && TakesInput(Find<StackPanel>("mainPanel")), "the settings taking input");
        }

        /// <summary>
        /// The controls of the page, group by group: each group's header text, then for each feature
        /// its control (the message controls left out).
        /// </summary>
        private static string[][] groups()
        {
            // Each group becomes an array: the header text, taken from a child whose DataContext
            // is a string, then the type names of the other children. For XK500 the first group
            // reads header, ComboControl, ComboControl, ToggleSwitchControl.
            return Host.Invoke(() => Find<StackPanel>("mainPanel").Children.OfType<StackPanel>().Select(g =>
                g.Children.Where(c => c.GetType().Name != "MessageControl").Select(c => c is FrameworkElement f && f.DataContext is string header ? header : c.GetType().Name).ToArray()).ToArray());
        }

        /// <summary>
        /// The index counts across all groups, so ComboControl index 1 is the second combo control
        /// on the page: the media type.
        /// </summary>
        private static T inner<T>(string controlType, int index, string name)
        {
            return Host.Invoke(() => (T)Find<StackPanel>("mainPanel").Children.OfType<StackPanel>().SelectMany(g => g.Children).OfType<FrameworkElement>().Where(c => c.GetType().Name == controlType).ElementAt(index).FindName(name));
        }

        /// <summary>
        /// The texts of the messages shown.
        /// </summary>
        private static string[] messages()
        {
            // Only visible message controls count, so an empty result means no message is shown.
            return Host.Invoke(() => Find<StackPanel>("mainPanel").Children.OfType<StackPanel>().SelectMany(g => g.Children).OfType<UserControl>()
                .Where(c => c.GetType().Name == "MessageControl" && c.Visibility == Visibility.Visible).Select(c => (string)c.DataContext).ToArray());
        }

        [Fact]
        public void SettingsShowAControlPerShownFeatureByGroup()
        {
            this.Install(XK500);
            this.openSettings();

            Assert.Equal(
                new[]
                {
                    new[] { Resource("IDS_PRF_GROUP_PAPER"), "ComboControl", "ComboControl", "ToggleSwitchControl" },
                    new[] { Resource("IDS_PRF_GROUP_QUALITY"), "RadioControl" },
                    new[] { Resource("IDS_PRF_GROUP_BASIC"), "TextWithSpinControl", "ToggleSwitchControl" },
                },
                groups());
            Assert.Equal("Plain Paper", Host.Invoke(() => inner<ComboBox>("ComboControl", 1, "comboBox").SelectedItem.ToString()));
            Assert.Equal("1", Host.Invoke(() => inner<TextBox>("TextWithSpinControl", 0, "valueTextBox").Text));

            Assert.True(Host.Tap(Find<UIElement>("versionButton")));
            Assert.True(Printed("flyout opened: versionFlyout: " + string.Format(Resource("IDS_COM_VERSION"), "1.2.3") + " / " + Resource("IDS_COM_COPYRIGHT")));
        }

        /// <summary>
        /// The print quality's radio buttons: Draft, Standard, High.
        /// </summary>
        private static RadioButton[] qualities()
        {
            // Buttons come in item order, so Last is High and checked states compare as Draft,
            // Standard, High.
            return Host.Invoke(() => inner<ItemsControl>("RadioControl", 0, "radioItemsControl").ItemsPanelRoot.Children.OfType<RadioButton>().ToArray());
        }

        private static void chooseHigh()
        {
            Assert.True(Host.Click(qualities().Last()));
            Host.WaitUntil(() => TakesInput(Find<StackPanel>("mainPanel")), "the end of the commit");
        }

        private static void chooseEnvelope()
        {
            ComboBox mediaType = inner<ComboBox>("ComboControl", 1, "comboBox");
            Assert.True(Host.Select(mediaType, Host.Invoke(() => mediaType.Items.First(o => o.ToString() == "Envelope"))));
            Host.WaitUntil(() => TakesInput(Find<StackPanel>("mainPanel")), "the end of the commit");
        }

        [Fact]
        public void ValueTheDriverForcesShowsTheConflictWithTheOptionBefore()
        {
            this.Install(XK500);

            // High, then Envelope: Envelope stays and the quality changes.
            this.openSettings();
            chooseHigh();
            chooseEnvelope();

            // The message puts the option chosen first, High, in place of %1, while the quality
            // buttons show the value the driver forced: Draft.
            Host.WaitUntil(() => messages().Length > 0, "the conflict message");
            Assert.Equal(new[] { Resource("IDS_PRF_MSG_CONFLICT").Replace("%1", "High") }, messages());
            Assert.Equal(new bool?[] { true, false, false }, Host.Invoke(() => qualities().Select(r => r.IsChecked).ToArray()));

            // Envelope, then High: High stays, the media type changes, and saving writes what is shown.
            Host.Stop();
            this.openSettings();
            chooseEnvelope();
            chooseHigh();

            Host.WaitUntil(() => messages().Length > 0, "the conflict message");
            Assert.Equal(new[] { Resource("IDS_PRF_MSG_CONFLICT").Replace("%1", "Envelope") }, messages());
            Assert.Equal(new bool?[] { false, false, true }, Host.Invoke(() => qualities().Select(r => r.IsChecked).ToArray()));
            Assert.Equal("Plain Paper", Host.Invoke(() => inner<ComboBox>("ComboControl", 1, "comboBox").SelectedItem.ToString()));
            Assert.True(Host.SavePrintTaskSettings());
            // Each feature is read through a new driver handle from the store, so the check sees
            // what saving handed on, not the page. Plain is the driver's value for the Plain Paper
            // the page shows.
            Assert.Equal(new[] { "Plain", "High" }, new[] { "PageMediaType", "PageOutputQuality" }.Select(f => PrinterStore.OpenDriver(XK500).GetValue(f)));
        }

        [Fact]
        public void AHideWithoutItsShowLeavesTheNextShowBlockingInput()
        {
            this.Install(XK500);
            this.openSettings();
            // The helper is built on the page's own ring and root grid, so showing and hiding it
            // changes whether the main panel takes input.
            ProgressRingHelper ring = Host.Invoke(() => new ProgressRingHelper(Find<ProgressRing>("progressRing"), Find<Grid>("rootGrid"), 0));

            // The copies check at save commits without showing the ring, so its commit's end hides it once too often.
            Host.Invoke(ring.HideProgressRing);
            Host.Invoke(ring.ShowProgressRing);

            // The show that follows the unmatched hide leaves input blocked, and a further hide
            // frees it.
            Assert.False(TakesInput(Find<StackPanel>("mainPanel")));
            Host.Invoke(ring.HideProgressRing);
            Assert.True(TakesInput(Find<StackPanel>("mainPanel")));
        }

        [Fact]
        public void CopiesOutOfTheirLimitsShowTheRangeAndRestoreTheValue()
        {
            this.Install(XK500);
            this.openSettings();
            TextBox copies = inner<TextBox>("TextWithSpinControl", 0, "valueTextBox");

            // A digit that takes the number beyond the integers is rejected as it is typed.
            Assert.True(Host.Type(copies, "99999999999"));
            // Digits go in one by one. A tenth digit would take the number past the largest int,
            // so the text keeps nine nines.
            Assert.Equal("999999999", Host.Invoke(() => copies.Text));

            Assert.True(Host.Type(copies, "5000"));
            // Clearing focus ends the edit. That checks 5000 against the limits 1 to 999 and
            // brings the range message.
            Host.ClearFocus();

            Assert.Equal(new[] { Resource("IDS_PRF_MSG_RANGEOVER").Replace("%1", "1").Replace("%2", "999") }, messages());
            Assert.Equal("1", Host.Invoke(() => copies.Text));

            // The driver gets the restored value back, not the one typed out of the limits.
            Assert.True(Host.SavePrintTaskSettings());
            Assert.Equal("1", PrinterStore.OpenDriver(XK500).GetValue("JobCopiesAllDocuments"));
        }

        [Fact]
        public void SaveGivesTheValuesToTheDriverAndTheNextActivationShowsThem()
        {
            this.Install(XK500);
            this.openSettings();
            TextBox copies = inner<TextBox>("TextWithSpinControl", 0, "valueTextBox");
            Assert.True(Host.Type(copies, "3"));
            ComboBox size = inner<ComboBox>("ComboControl", 0, "comboBox");
            // Sizes are matched by prefix, since the item's text only starts with Letter.
            Assert.True(Host.Select(size, Host.Invoke(() => size.Items.First(o => o.ToString().StartsWith("Letter")))));
            Host.WaitUntil(() => TakesInput(Find<StackPanel>("mainPanel")), "the end of the commit");

            Assert.True(Host.SavePrintTaskSettings());

            Assert.Equal(new[] { "Letter", "3" }, new[] { "PageMediaSize", "JobCopiesAllDocuments" }.Select(f => PrinterStore.OpenDriver(XK500).GetValue(f)));
            // Opening the page again checks that the next activation reads the saved values back
            // from the driver.
            Host.Stop();
            this.openSettings();
            Assert.StartsWith("Letter", Host.Invoke(() => inner<ComboBox>("ComboControl", 0, "comboBox").SelectedItem.ToString()));
            Assert.Equal("3", Host.Invoke(() => inner<TextBox>("TextWithSpinControl", 0, "valueTextBox").Text));
        }
    }
}
