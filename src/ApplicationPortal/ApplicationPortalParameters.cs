using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.IJPU.ApplicationPortal
{
    /// <summary>
    /// It holds parameter given to ApplicationPortalPage.
    /// </summary>
    sealed class ApplicationPortalParameters
    {
        /// <summary>
        /// Kept as a private copy of the array passed in, so later changes to the caller's array do
        /// not alter the launch targets.
        /// </summary>
        private readonly List<ApplicationLaunchInformation> targets;

        private readonly IIJPrinter selectedIJPrinter;

        /// <summary>
        /// Initializes a new instance of the ApplicationPortalParameters class.
        /// </summary>
        /// <param name="informations">Launch targets.</param>
        /// <param name="selectedPrinter">Selected IJ printer.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="informations" />
        /// is null.</exception>
        public ApplicationPortalParameters(ApplicationLaunchInformation[] informations, IIJPrinter selectedPrinter)
        {
            // Throws ArgumentNullException when informations is null; a null printer is accepted
            // and stored as is.
            this.targets = new List<ApplicationLaunchInformation>(informations);
            this.selectedIJPrinter = selectedPrinter;
        }

        public ApplicationLaunchInformation[] Targets
        {
            get
            {
                // Returns a new array on every call, so callers cannot modify the stored list;
                // callers indexing it in a loop copy it each time.
                return this.targets.ToArray();
            }
        }

        public IIJPrinter SelectedIJPrinter
        {
            get
            {
                return this.selectedIJPrinter;
            }
        }
    }
}
