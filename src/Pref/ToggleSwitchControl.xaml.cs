/*
 * Shows a two-state printing parameter as a toggle switch bound to a ToggleSwitchControlData
 * placed in DataContext. SetDataContext assigns the data, and the DataContextChanged handler
 * copies its IsOn into the switch. When the switch is toggled, the control logs the new state and
 * raises ValueChanged with the matching option. Both ValueChanged and SelectedOption turn the
 * switch state back into an option by scanning the parameter's options with
 * OptionNameOnOffConverter. UpdateInterface hands new parameter information to the bound data.
 */
using System;
using System.Linq;
using System.Text;

using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Selnevel.IJ.IJPU.Log;

namespace Selnevel.IJ.IJPU.Pref
{
    public sealed partial class ToggleSwitchControl : UserControl, IPreferenceControl
    {
        /// <summary>
        /// IPreferenceControl.ValueChanged event
        /// </summary>
        public event EventHandler<FeatureOptionInformation> ValueChanged;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ToggleSwitchControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// toggleSwitch's ToggleSwitch event hndler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event data</param>
        private void toggleSwitch_Toggled(object sender, RoutedEventArgs e)
        {
            Logger.TheLogger.WriteLog("[OPERATION] toggleSwitch_Toggled()  ({0})", this.toggleSwitch.IsOn);
            // The event is raised only when there are subscribers.
            if (this.ValueChanged != null)
            {
                // The argument can be null when DataContext is not a ToggleSwitchControlData or
                // when no option matches the switch state.
                this.ValueChanged(this, this.getOption(toggleSwitch.IsOn));
            }
        }

        /// <summary>
        /// IPreferenceControl.SelectedOption
        /// </summary>
        public FeatureOptionInformation SelectedOption
        {
            get
            {
                bool isOn = this.toggleSwitch.IsOn;
                return this.getOption(isOn);
            }
        }

        /// <summary>
        /// retrieve option from cheked object for IsOn.
        /// </summary>
        /// <param name="isOn">toggleSwitch state</param>
        /// <returns>FeatureOptionInformation object</returns>
        private FeatureOptionInformation getOption(bool isOn)
        {
            // A missing or different-typed DataContext yields null rather than an exception.
            ToggleSwitchControlData data = this.DataContext as ToggleSwitchControlData;
            if (data == null)
            {
                return null;
            }
            FeatureOptionInformation ret = null;
            // The first option whose on/off classification equals isOn wins, and any later matches
            // are ignored; for example, with options [X→off, Y→on, Z→on] and isOn true, Y is
            // returned.
            foreach (var option in data.Information.GetFeatureOptions())
            {
                if (OptionNameOnOffConverter.Convert(data.Information.Name, option) == isOn)
                {
                    ret = option;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// DataContext を設定する（DataContextChanged でスイッチの状態が反映される）
        /// </summary>
        /// <param name="data">ToggleSwitchControlData</param>
        public void SetDataContext(object data)
        {
            this.DataContext = data;
        }

        /// <summary>
        /// IPreferenceControl.UpdateInterface()
        /// </summary>
        /// <param name="information">IPrintingParameterInformation</param>
        public void UpdateInterface(IPrintingParameterInformation information)
        {
            var data = this.DataContext as ToggleSwitchControlData;
            if (data == null)
            {
                Logger.TheLogger.WriteLog("ComboControl.UpdateInterface() DataContext is null.");
                return;
            }

            // Only the bound data's parameter information is updated here; the switch position is
            // reapplied only when DataContext changes.
            data.Information.UpdateInternalInterfaces(information);
        }

        /// <summary>
        /// DataContextChanged event handler
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">event data</param>
        private void UserControl_DataContextChanged(FrameworkElement sender, DataContextChangedEventArgs args)
        {
            var data = args.NewValue as ToggleSwitchControlData;
            if (data == null)
            {
                // A null or different-typed new context leaves the switch in its current position.
                return;
            }
            this.toggleSwitch.IsOn = data.IsOn;
        }
    }
}
