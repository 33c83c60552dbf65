using System;
using System.Collections.Generic;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// A related application a printer works with, and the address that launches it. The known
    /// applications are the static instances; an application a printer names that is not one of them
    /// gets an instance of its own, which no tile information is registered for.
    /// </summary>
    internal sealed class ApplicationLaunchInformation
    {
        private static readonly Dictionary<string, ApplicationLaunchInformation> known = new Dictionary<string, ApplicationLaunchInformation>();

        public static readonly ApplicationLaunchInformation EPPforRT = new ApplicationLaunchInformation("EPPforRT", "selnevel-eppforrt:", true);
        public static readonly ApplicationLaunchInformation IJCO = new ApplicationLaunchInformation("IJCO", "selnevel-ijco:", true);
        public static readonly ApplicationLaunchInformation EppPlus = new ApplicationLaunchInformation("EppPlus", "selnevel-eppplus:", true);
        public static readonly ApplicationLaunchInformation IJWeb = new ApplicationLaunchInformation("IJWeb", "selnevel-ijweb:", true);

        private ApplicationLaunchInformation(string name, string launchAddress, bool register)
        {
            this.LaunchAddress = launchAddress;
            if (register)
            {
                ApplicationLaunchInformation.known[name] = this;
            }
        }

        /// <summary>
        /// Gets the address (protocol) that launches the application.
        /// </summary>
        public string LaunchAddress { get; }

        /// <summary>
        /// Gets the launch information for an application name the printer reports.
        /// </summary>
        /// <param name="name">application name</param>
        /// <returns>the known instance, or a new one for an application the program does not know</returns>
        public static ApplicationLaunchInformation FromName(string name)
        {
            ApplicationLaunchInformation information;
            if (ApplicationLaunchInformation.known.TryGetValue(name, out information))
            {
                return information;
            }

            return new ApplicationLaunchInformation(name, "selnevel-" + name.ToLowerInvariant() + ":", false);
        }
    }
}
