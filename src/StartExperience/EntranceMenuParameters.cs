namespace Selnevel.IJ.IJPU.StartExperience
{
    /// <summary>
    /// This class contains parameters to enter to entrance menu.
    /// </summary>
    internal sealed class EntranceMenuParameters
    {
        /// <summary>
        /// Empty object.
        /// </summary>
        private static EntranceMenuParameters empty;

        /// <summary>
        /// IJPrinterProxy.
        /// </summary>
        private IJPrinterProxy proxy;

        /// <summary>
        /// IIJPrinter.
        /// </summary>
        private IIJPrinter ijPrinter;

        /// <summary>
        /// Flag which indicating whether to show 'Changing printers' panel.
        /// </summary>
        private bool changingConfirmationEnabled;

        /// <summary>
        /// Initializes static members of the <see cref="EntranceMenuParameters" /> class.
        /// </summary>
        static EntranceMenuParameters()
        {
            // The shared Empty instance has no printer, proxy or confirmation; every caller that
            // reads Empty gets this same object, so it must stay immutable.
            empty = new EntranceMenuParameters();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntranceMenuParameters" /> class.
        /// </summary>
        public EntranceMenuParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntranceMenuParameters" /> class.
        /// </summary>
        /// <param name="ijPrinter">IIJPrinter object.</param>
        /// <param name="changingConfirmationEnabled">Flag whether to show 'Changing printers' panel.</param>
        public EntranceMenuParameters(IIJPrinter ijPrinter, bool changingConfirmationEnabled)
        {
            // Only the printer is set here, so Proxy stays null; callers must check which of
            // IJPrinter or Proxy is present.
            this.ijPrinter = ijPrinter;
            // The flag is stored as given and never changed later, because the class exposes no
            // setter.
            this.changingConfirmationEnabled = changingConfirmationEnabled;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntranceMenuParameters" /> class.
        /// </summary>
        /// <param name="proxy">IJPrinterProxy object.</param>
        /// <param name="changingConfirmationEnabled">Flag whether to show 'Changing printers' panel.</param>
        public EntranceMenuParameters(IJPrinterProxy proxy, bool changingConfirmationEnabled)
        {
            // Only the proxy is set here, so IJPrinter stays null for instances built from a
            // proxy.
            this.proxy = proxy;
            this.changingConfirmationEnabled = changingConfirmationEnabled;
        }

        /// <summary>
        /// Gets the empty object.
        /// </summary>
        public static EntranceMenuParameters Empty
        {
            // Returns the same instance on every call, never a new one, so reference comparison
            // with Empty is stable.
            get { return empty; }
        }

        /// <summary>
        /// Gets IIJPrinter object.
        /// </summary>
        public IIJPrinter IJPrinter
        {
            // Null when the instance was built from a proxy or with the parameterless constructor.
            get { return this.ijPrinter; }
        }

        /// <summary>
        /// Gets IJPrinterProxy object.
        /// </summary>
        public IJPrinterProxy Proxy
        {
            // Null when the instance was built from a printer or with the parameterless
            // constructor.
            get { return this.proxy; }
        }

        /// <summary>
        /// Gets a value indicating whether to show 'Changing printers' panel.
        /// </summary>
        public bool ChangingConfirmationEnabled
        {
            get { return this.changingConfirmationEnabled; }
        }
    }
}
