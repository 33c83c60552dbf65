namespace Selnevel.IJ.IJPU.StartExperience
{
    /// <summary>
    /// This class contains parameters to enter to printer selection.
    /// </summary>
    internal sealed class PrinterSelectionParameters
    {
        /// <summary>
        /// Printer which has been already selected.
        /// </summary>
        private IIJPrinter selectedPrinter;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterSelectionParameters" /> class.
        /// </summary>
        /// <param name="selectedPrinter">Selected Printer</param>
        public PrinterSelectionParameters(IIJPrinter selectedPrinter)
        {
            // Stored as given with no null check, so SelectedPrinter can be null if the caller
            // passes null.
            this.selectedPrinter = selectedPrinter;
        }

        /// <summary>
        /// Gets IIJPrinter object.
        /// </summary>
        public IIJPrinter SelectedPrinter
        {
            // Read-only after construction; the class offers no way to replace the printer.
            get { return this.selectedPrinter; }
        }
    }
}
