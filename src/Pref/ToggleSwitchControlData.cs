/*
 * Wraps one printing parameter and exposes the values the toggle switch binds to: display name,
 * enabled state, current on/off state, and a label for each state. Every property reads the
 * wrapped information when it is called, so results follow later UpdateInternalInterfaces calls on
 * it. Whether an option counts as on or off is decided by OptionNameOnOffConverter, keyed by the
 * parameter's name.
 */
using System;
using System.Text;

using Selnevel.IJ.IJPU.Log;

namespace Selnevel.IJ.IJPU.Pref
{
    internal sealed class ToggleSwitchControlData
    {
        /// <summary>
        /// Set once by the constructor and read by every property at call time.
        /// </summary>
        private IPrintingParameterInformation information;

        public ToggleSwitchControlData(IPrintingParameterInformation information)
        {
            this.information = information;
        }

        public string DisplayName
        {
            get { return this.information.DisplayName; }
        }

        public bool IsEnabled
        {
            get 
            {
                // Any conflictable features keep the switch enabled whatever the constraints.
                // Otherwise one constrained option disables it; for example, with no conflictable
                // features and options [A free, B constrained], the result is false.
                if (this.information.ConflictableFeatures.Length != 0)
                {
                    return true;
                }
                bool constraint = false;
                foreach (var option in this.information.GetFeatureOptions())
                {
                    if (option.Constrained)
                    {
                        constraint = true;
                        break;
                    }
                }
                if (constraint)
                {
                    return false;
                }
                return true;
            }
        }

        public bool IsOn
        {
            get 
            {
                bool ret = false;
                // A value that is null or not a FeatureOptionInformation reads as off.
                var value = this.information.GetValue() as FeatureOptionInformation;
                if (value != null)
                {
                    ret = OptionNameOnOffConverter.Convert(this.information.Name, value);
                }
                return ret;
            }
        }

        public string OnText
        {
            get
            {
                // The label of the first option classed as on is used; the literal "on" is the
                // fallback when no option qualifies.
                foreach (var option in this.information.GetFeatureOptions())
                {
                    if (OptionNameOnOffConverter.Convert(this.information.Name, option))
                    {
                        return option.DisplayName;
                    }
                }
                return "on";
            }
        }

        public string OffText
        {
            get
            {
                // This mirrors OnText: the first option classed as off supplies the label, with
                // "off" as the fallback.
                foreach (var option in this.information.GetFeatureOptions())
                {
                    if (!OptionNameOnOffConverter.Convert(this.information.Name, option))
                    {
                        return option.DisplayName;
                    }
                }
                return "off";
            }
        }

        public IPrintingParameterInformation Information
        {
            get
            {
                return this.information;
            }
        }

    }
}
