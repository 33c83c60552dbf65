// Stand-in for the printers installed on this machine and their drivers:
// the plain data records read from the printers file.

namespace Printers
{
    /// <summary>
    /// One installed printer (print queue) as its device and driver report it.
    /// </summary>
    public sealed class InstalledPrinter
    {
        /// <summary>
        /// Gets or sets the name of the print queue.
        /// </summary>
        public string QueueName { get; set; } = "";

        /// <summary>
        /// Gets or sets the device instance ID of the printer.
        /// </summary>
        public string DeviceId { get; set; } = "";

        /// <summary>
        /// Gets or sets the model name.
        /// </summary>
        public string ModelName { get; set; } = "";

        /// <summary>
        /// Gets or sets the model code.
        /// </summary>
        public string ModelCode { get; set; } = "";

        /// <summary>
        /// Gets or sets the utility version the printer supports (e.g. "V1", "V2").
        /// </summary>
        public string IjpuVersion { get; set; } = "";

        /// <summary>
        /// Gets or sets the sales region of the printer (e.g. "EUR").
        /// </summary>
        public string PrinterRegion { get; set; } = "";

        /// <summary>
        /// Gets or sets the print head region; "" when the printer could not report it.
        /// </summary>
        public string HeadRegion { get; set; } = "";

        /// <summary>
        /// Gets or sets the address of the printer's remote UI; "" if none.
        /// </summary>
        public string RemoteUIAddress { get; set; } = "";

        /// <summary>
        /// Gets or sets the names of the functions the printer supports.
        /// </summary>
        public string[] Functions { get; set; } = new string[0];

        /// <summary>
        /// Gets or sets the names of the applications the printer supports.
        /// </summary>
        public string[] Applications { get; set; } = new string[0];

        /// <summary>
        /// Gets or sets the ink order information ID.
        /// </summary>
        public string InkOrderInformationId { get; set; } = "";

        /// <summary>
        /// Gets or sets the status of the easy ink delivery URL.
        /// </summary>
        public string EidUrlStatus { get; set; } = "";

        /// <summary>
        /// Gets or sets the ink tanks.
        /// </summary>
        public InkTankState[] InkTanks { get; set; } = new InkTankState[0];

        /// <summary>
        /// Gets or sets the battery; null if the printer has no battery.
        /// </summary>
        public BatteryState Battery { get; set; }

        /// <summary>
        /// Gets or sets the printer status.
        /// </summary>
        public PrinterStatus Status { get; set; } = new PrinterStatus();

        /// <summary>
        /// Gets or sets the jobs in the queue.
        /// </summary>
        public PrintJob[] Jobs { get; set; } = new PrintJob[0];

        /// <summary>
        /// Gets or sets the print features of the driver, with their current values.
        /// </summary>
        public PrintFeature[] Features { get; set; } = new PrintFeature[0];

        /// <summary>
        /// Gets or sets the constraints between the print features.
        /// </summary>
        public FeatureConstraint[] Constraints { get; set; } = new FeatureConstraint[0];
    }

    /// <summary>
    /// The state of one ink tank.
    /// </summary>
    public sealed class InkTankState
    {
        /// <summary>
        /// Gets or sets the ink color (e.g. "BK").
        /// </summary>
        public string Color { get; set; } = "";

        /// <summary>
        /// Gets or sets the remaining ink in percent; -1 if unknown.
        /// </summary>
        public int Remain { get; set; }

        /// <summary>
        /// Gets or sets the remaining level ("High", "Medium", "Low", "Out", "Unknown").
        /// </summary>
        public string RemainStatus { get; set; } = "";

        /// <summary>
        /// Gets or sets the message ID for the tank; "" if none.
        /// </summary>
        public string MessageId { get; set; } = "";

        /// <summary>
        /// Gets or sets the tank status ("Normal", "Low", "Out").
        /// </summary>
        public string Status { get; set; } = "";
    }

    /// <summary>
    /// The state of the printer's battery.
    /// </summary>
    public sealed class BatteryState
    {
        /// <summary>
        /// Gets or sets the battery state (e.g. "Charging").
        /// </summary>
        public string State { get; set; } = "";

        /// <summary>
        /// Gets or sets the charge level in percent.
        /// </summary>
        public int Level { get; set; }
    }

    /// <summary>
    /// The status the printer reports.
    /// </summary>
    public sealed class PrinterStatus
    {
        /// <summary>
        /// Gets or sets the message ID of the status.
        /// </summary>
        public string MessageId { get; set; } = "";

        /// <summary>
        /// Gets or sets the error code; "" if none.
        /// </summary>
        public string ErrorCode { get; set; } = "";

        /// <summary>
        /// Gets or sets a value indicating whether the error code is shown.
        /// </summary>
        public bool ShowErrorCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the manual is needed to resolve the status.
        /// </summary>
        public bool ManualNeeded { get; set; }
    }

    /// <summary>
    /// One job in a print queue.
    /// </summary>
    public sealed class PrintJob
    {
        /// <summary>
        /// Gets or sets the job ID.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the document name.
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Gets or sets the total number of pages.
        /// </summary>
        public int TotalPages { get; set; }

        /// <summary>
        /// Gets or sets the Windows print-job status flag names (e.g. "Printing", "PaperOut").
        /// </summary>
        public string[] Status { get; set; } = new string[0];
    }

    /// <summary>
    /// One print feature of a driver, with its current value.
    /// </summary>
    public sealed class PrintFeature
    {
        /// <summary>
        /// Gets or sets the feature name (e.g. "PageMediaType").
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string DisplayName { get; set; } = "";

        /// <summary>
        /// Gets or sets the group resource key (e.g. "IDS_PRF_GROUP_PAPER").
        /// </summary>
        public string Group { get; set; } = "";

        /// <summary>
        /// Gets or sets the control type ("select", "radio", "toggleswitch", "spinbox").
        /// </summary>
        public string ControlType { get; set; } = "";

        /// <summary>
        /// Gets or sets a value indicating whether the feature is hidden.
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// Gets or sets the options; empty for a spinbox.
        /// </summary>
        public PrintOption[] Options { get; set; } = new PrintOption[0];

        /// <summary>
        /// Gets or sets the current value: the option name, or for a spinbox the number as a string.
        /// </summary>
        public string Value { get; set; } = "";

        /// <summary>
        /// Gets or sets the minimum value of a spinbox; null if none.
        /// </summary>
        public int? MinValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of a spinbox; null if none.
        /// </summary>
        public int? MaxValue { get; set; }

        /// <summary>
        /// Returns a deep copy of this feature.
        /// </summary>
        internal PrintFeature Clone()
        {
            PrintOption[] options = new PrintOption[this.Options.Length];
            for (int i = 0; i < options.Length; i++)
            {
                PrintOption option = this.Options[i];
                options[i] = new PrintOption { Name = option.Name, DisplayName = option.DisplayName, Image = option.Image };
            }

            return new PrintFeature
            {
                Name = this.Name,
                DisplayName = this.DisplayName,
                Group = this.Group,
                ControlType = this.ControlType,
                Hidden = this.Hidden,
                Options = options,
                Value = this.Value,
                MinValue = this.MinValue,
                MaxValue = this.MaxValue,
            };
        }
    }

    /// <summary>
    /// One option of a print feature.
    /// </summary>
    public sealed class PrintOption
    {
        /// <summary>
        /// Gets or sets the option name.
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string DisplayName { get; set; } = "";

        /// <summary>
        /// Gets or sets the image file name; "" if none.
        /// </summary>
        public string Image { get; set; } = "";
    }

    /// <summary>
    /// A constraint: <see cref="WhenFeature"/> at <see cref="WhenOption"/> and
    /// <see cref="Feature"/> at one of its <see cref="Options"/> are not allowed together.
    /// </summary>
    public sealed class FeatureConstraint
    {
        /// <summary>
        /// Gets or sets the name of the feature whose value triggers the constraint.
        /// </summary>
        public string WhenFeature { get; set; } = "";

        /// <summary>
        /// Gets or sets the value of <see cref="WhenFeature"/> that triggers the constraint.
        /// </summary>
        public string WhenOption { get; set; } = "";

        /// <summary>
        /// Gets or sets the name of the constrained feature.
        /// </summary>
        public string Feature { get; set; } = "";

        /// <summary>
        /// Gets or sets the constrained option names of <see cref="Feature"/>.
        /// </summary>
        public string[] Options { get; set; } = new string[0];
    }
}
