// Stand-in for the printers installed on this machine and their drivers:
// the driver's side of a print-settings session for one queue.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Printers
{
    /// <summary>
    /// The driver's side of a print-settings session for one queue: a working copy of the
    /// printer's features (the ticket), loaded from the printers file when opened.
    /// Safe to use from several threads.
    /// </summary>
    public sealed class PrintDriverContext
    {
        /// <summary>
        /// Guards the working copy.
        /// </summary>
        private readonly Lock sync = new Lock();

        /// <summary>
        /// The working copy of the features, in file order.
        /// </summary>
        private readonly PrintFeature[] features;

        /// <summary>
        /// The constraints between the features, in file order.
        /// </summary>
        private readonly FeatureConstraint[] constraints;

        /// <summary>
        /// The name of the feature set last by <see cref="SetValue"/>; validation keeps its value.
        /// </summary>
        private string lastSetFeature;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintDriverContext"/> class.
        /// </summary>
        internal PrintDriverContext(string queueName, PrintFeature[] features, FeatureConstraint[] constraints)
        {
            this.QueueName = queueName;
            this.features = new PrintFeature[features.Length];
            for (int i = 0; i < features.Length; i++)
            {
                this.features[i] = features[i].Clone();
            }

            this.constraints = constraints;
        }

        /// <summary>
        /// Gets the name of the queue this session is for.
        /// </summary>
        public string QueueName { get; }

        /// <summary>
        /// Gets copies of the working features, in file order. Changing them changes nothing;
        /// use <see cref="SetValue"/>.
        /// </summary>
        public IReadOnlyList<PrintFeature> Features
        {
            get
            {
                lock (this.sync)
                {
                    PrintFeature[] copies = new PrintFeature[this.features.Length];
                    for (int i = 0; i < copies.Length; i++)
                    {
                        copies[i] = this.features[i].Clone();
                    }

                    return copies;
                }
            }
        }

        /// <summary>
        /// Returns the current working value of the feature, or null if there is no such feature.
        /// </summary>
        public string GetValue(string featureName)
        {
            lock (this.sync)
            {
                PrintFeature feature = this.Find(featureName);
                return feature == null ? null : feature.Value;
            }
        }

        /// <summary>
        /// Sets the working value of a feature. Returns false, changing nothing, if the feature is
        /// unknown, the value is the current one, an option feature has no such option, or a
        /// spinbox value is not an integer. Out-of-range spinbox values are accepted (they are
        /// clamped at commit or save); constraints are not applied here.
        /// </summary>
        public bool SetValue(string featureName, string value)
        {
            lock (this.sync)
            {
                PrintFeature feature = this.Find(featureName);
                if (feature == null || value == null)
                {
                    return false;
                }

                if (IsSpinbox(feature))
                {
                    if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number))
                    {
                        return false;
                    }

                    value = number.ToString(CultureInfo.InvariantCulture);
                }
                else if (!HasOption(feature, value))
                {
                    return false;
                }

                if (string.Equals(feature.Value, value, StringComparison.Ordinal))
                {
                    return false;
                }

                feature.Value = value;
                this.lastSetFeature = featureName;
                return true;
            }
        }

        /// <summary>
        /// Returns true if, under the current working values, some constraint forbids the option
        /// of the feature.
        /// </summary>
        public bool IsConstrained(string featureName, string optionName)
        {
            lock (this.sync)
            {
                return this.IsConstrainedCore(featureName, optionName);
            }
        }

        /// <summary>
        /// Returns the names of the features on the other side of this feature's constraints
        /// (distinct, in file order); an empty array if none.
        /// </summary>
        public string[] GetConflictableFeatures(string featureName)
        {
            List<string> names = new List<string>();
            foreach (FeatureConstraint constraint in this.constraints)
            {
                if (string.Equals(constraint.WhenFeature, featureName, StringComparison.Ordinal) && !names.Contains(constraint.Feature))
                {
                    names.Add(constraint.Feature);
                }
                else if (string.Equals(constraint.Feature, featureName, StringComparison.Ordinal) && !names.Contains(constraint.WhenFeature))
                {
                    names.Add(constraint.WhenFeature);
                }
            }

            return names.ToArray();
        }

        /// <summary>
        /// Validates the working ticket on a thread-pool thread, like a driver: constrained option
        /// values, except the one set last, are forced to the first unconstrained option and
        /// spinbox values are clamped.
        /// Returns the names of the features whose values changed (file order). Does not write the file.
        /// </summary>
        public Task<string[]> CommitAsync()
        {
            return Task.Run(() =>
            {
                lock (this.sync)
                {
                    return this.Validate();
                }
            });
        }

        /// <summary>
        /// Validates the working ticket as <see cref="CommitAsync"/> does, then writes the working
        /// values into this printer's feature values in the printers file (all else kept).
        /// Writes nothing if the printer is no longer in the file.
        /// </summary>
        public void Save()
        {
            lock (this.sync)
            {
                this.Validate();
                Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.Ordinal);
                foreach (PrintFeature feature in this.features)
                {
                    values[feature.Name] = feature.Value;
                }

                PrinterStore.SaveFeatureValues(this.QueueName, values);
            }
        }

        /// <summary>
        /// Returns true if the feature is a spinbox (a number, not options).
        /// </summary>
        private static bool IsSpinbox(PrintFeature feature)
        {
            return string.Equals(feature.ControlType, "spinbox", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns true if the feature has an option of that name.
        /// </summary>
        private static bool HasOption(PrintFeature feature, string optionName)
        {
            foreach (PrintOption option in feature.Options)
            {
                if (string.Equals(option.Name, optionName, StringComparison.Ordinal))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the working feature with the given name, or null. Call under the lock.
        /// </summary>
        private PrintFeature Find(string name)
        {
            foreach (PrintFeature feature in this.features)
            {
                if (string.Equals(feature.Name, name, StringComparison.Ordinal))
                {
                    return feature;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true if some constraint forbids the option under the working values: a constraint
        /// forbids its two sides together, whichever is looked at. Call under the lock.
        /// </summary>
        private bool IsConstrainedCore(string featureName, string optionName)
        {
            foreach (FeatureConstraint constraint in this.constraints)
            {
                if (string.Equals(constraint.Feature, featureName, StringComparison.Ordinal)
                    && Array.IndexOf(constraint.Options, optionName) >= 0)
                {
                    PrintFeature whenFeature = this.Find(constraint.WhenFeature);
                    if (whenFeature != null && string.Equals(whenFeature.Value, constraint.WhenOption, StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
                else if (string.Equals(constraint.WhenFeature, featureName, StringComparison.Ordinal)
                    && string.Equals(constraint.WhenOption, optionName, StringComparison.Ordinal))
                {
                    PrintFeature other = this.Find(constraint.Feature);
                    if (other != null && Array.IndexOf(constraint.Options, other.Value) >= 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Resolves constraints and clamps spinbox values; returns the names of the features whose
        /// values changed, in file order. Call under the lock.
        /// </summary>
        private string[] Validate()
        {
            string[] before = new string[this.features.Length];
            for (int i = 0; i < before.Length; i++)
            {
                before[i] = this.features[i].Value;
            }

            // Each pass forces every constrained option value but the one set last to the first
            // allowed option; a change may constrain another feature, so repeat until nothing
            // changes (bounded).
            int maxPasses = this.features.Length + 1;
            for (int pass = 0; pass < maxPasses; pass++)
            {
                bool changed = false;
                foreach (PrintFeature feature in this.features)
                {
                    if (IsSpinbox(feature) || string.Equals(feature.Name, this.lastSetFeature, StringComparison.Ordinal)
                        || !this.IsConstrainedCore(feature.Name, feature.Value))
                    {
                        continue;
                    }

                    foreach (PrintOption option in feature.Options)
                    {
                        if (!this.IsConstrainedCore(feature.Name, option.Name))
                        {
                            feature.Value = option.Name;
                            changed = true;
                            break;
                        }
                    }
                }

                if (!changed)
                {
                    break;
                }
            }

            foreach (PrintFeature feature in this.features)
            {
                if (!IsSpinbox(feature) || !int.TryParse(feature.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number))
                {
                    continue;
                }

                int clamped = number;
                if (feature.MinValue.HasValue && clamped < feature.MinValue.Value)
                {
                    clamped = feature.MinValue.Value;
                }

                if (feature.MaxValue.HasValue && clamped > feature.MaxValue.Value)
                {
                    clamped = feature.MaxValue.Value;
                }

                if (clamped != number)
                {
                    feature.Value = clamped.ToString(CultureInfo.InvariantCulture);
                }
            }

            List<string> changedNames = new List<string>();
            for (int i = 0; i < before.Length; i++)
            {
                if (!string.Equals(before[i], this.features[i].Value, StringComparison.Ordinal))
                {
                    changedNames.Add(this.features[i].Name);
                }
            }

            return changedNames.ToArray();
        }
    }
}
