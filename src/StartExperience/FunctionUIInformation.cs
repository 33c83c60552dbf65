namespace Selnevel.IJ.IJPU.StartExperience
{
    using System;
    using System.Collections.Generic;

    using Windows.ApplicationModel.Resources;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Media;

    using Selnevel.IJ.IJPU.CommonControl;

    /// <summary>
    /// One instance exists per main function, created only in the static constructor because the
    /// instance constructor is private; the static properties and the lookup by function all return
    /// these same objects.
    /// </summary>
    internal sealed class FunctionUIInformation : ISEButtonUIInformation
    {
        /// <summary>
        /// Collection of items.
        /// </summary>
        private static Dictionary<IJPUMainFunction, FunctionUIInformation> items;

        /// <summary>
        /// Support. Or materials.
        /// </summary>
        private static FunctionUIInformation support;

        /// <summary>
        /// Printer status.
        /// </summary>
        private static FunctionUIInformation printerStatus;

        /// <summary>
        /// Ink & Paper help.
        /// </summary>
        private static FunctionUIInformation inkModelNumber;

        /// <summary>
        /// Remote UI.
        /// </summary>
        private static FunctionUIInformation remoteUI;

        /// <summary>
        /// Manual.
        /// </summary>
        private static FunctionUIInformation manual;

        /// <summary>
        /// Easy Ink Delivery.
        /// </summary>
        private static FunctionUIInformation easyInkDelivery;

        /// <summary>
        /// Application portal.
        /// </summary>
        private static FunctionUIInformation applicationPortal;

        /// <summary>
        /// Title
        /// </summary>
        private string title;

        /// <summary>
        /// Description.
        /// </summary>
        private string description;

        /// <summary>
        /// Image URI.
        /// </summary>
        private Uri imageUri;

        /// <summary>
        /// Background image A URI.
        /// </summary>
        private Uri backgroundUriA;

        /// <summary>
        /// Background image B URI.
        /// </summary>
        private Uri backgroundUriB;

        /// <summary>
        /// Function.
        /// </summary>
        private IJPUMainFunction function;

        /// <summary>
        /// Background brush.
        /// </summary>
        private Brush backgroundBrush;

        /// <summary>
        /// Flyout mode.
        /// </summary>
        private SEButtonFlyoutMode flyoutMode;

        /// <summary>
        /// Option button text.
        /// </summary>
        private string optionButtonText;

        /// <summary>
        /// Get FunctionUIInformation from IJPUMainFunction.
        /// </summary>
        /// <param name="function">IJPUMainFunction.</param>
        /// <returns>FunctionUIInformation.</returns>
        public static FunctionUIInformation FromIJPUMainFunction(IJPUMainFunction function)
        {
            FunctionUIInformation functionUIInformation;
            // A function with no entry gives null rather than an exception, so callers must handle
            // null for any IJPUMainFunction value not registered below.
            if (!items.TryGetValue(function, out functionUIInformation))
            {
                return null;
            }

            return functionUIInformation;
        }

        /// <summary>
        /// Initializes static members of the <see cref="FunctionUIInformation" /> class.
        /// </summary>
        static FunctionUIInformation()
        {
            // The dictionary must exist before any instance is built, because each instance
            // constructor adds itself to it.
            items = new Dictionary<IJPUMainFunction, FunctionUIInformation>();

            // Every entry reads resources from App.Resources and Application.Current.Resources, so
            // this class must not be touched before the application resources, including the
            // mainMenuButtonBackgroundBrush key, are loaded; otherwise the type initializer throws
            // and the class stays unusable.
            support = new FunctionUIInformation(
                IJPUMainFunction.Support,
                App.Resources.GetString("IDS_EXP_SUPPORT"),
                string.Empty,
                new Uri("ms-appx:///StartExperience/Images/CE_Support.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button_o.png"),
                (Brush)Application.Current.Resources["mainMenuButtonBackgroundBrush"],
                SEButtonFlyoutMode.FunctionNameTooLong,
                string.Empty);

            // Each function gets its own icon, while all tiles share the same two background
            // images and brush.
            printerStatus = new FunctionUIInformation(
                IJPUMainFunction.PrinterStatus,
                App.Resources.GetString("IDS_EXP_STATUS"),
                string.Empty,
                new Uri("ms-appx:///StartExperience/Images/CE_Status.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button_o.png"),
                (Brush)Application.Current.Resources["mainMenuButtonBackgroundBrush"],
                SEButtonFlyoutMode.FunctionNameTooLong,
                string.Empty);

            inkModelNumber = new FunctionUIInformation(
                IJPUMainFunction.InkModelNumber,
                App.Resources.GetString("IDS_EXP_INKHELP"),
                string.Empty,
                new Uri("ms-appx:///StartExperience/Images/CE_Inkhelp.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button_o.png"),
                (Brush)Application.Current.Resources["mainMenuButtonBackgroundBrush"],
                SEButtonFlyoutMode.FunctionNameTooLong,
                string.Empty);

            // Remote UI is the only entry with a description and an option button text; its flyout
            // mode is the one that shows a description and two buttons, and it reuses the web
            // manual string as the option button label.
            remoteUI = new FunctionUIInformation(
                IJPUMainFunction.RemoteUI,
                App.Resources.GetString("IDS_EXP_REMOTEUI"),
                App.Resources.GetString("IDS_EXP_REMOTEUI_HOWTOLOGIN"),
                new Uri("ms-appx:///StartExperience/Images/remoteui.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button_o.png"),
                (Brush)Application.Current.Resources["mainMenuButtonBackgroundBrush"],
                SEButtonFlyoutMode.AlwaysWithDescriptionAndTwoButtons,
                App.Resources.GetString("IDS_COM_WEBMANUAL"));

            // The title here uses the same resource string as the option button on the Remote UI
            // tile.
            manual = new FunctionUIInformation(
                IJPUMainFunction.Manual,
                App.Resources.GetString("IDS_COM_WEBMANUAL"),
                string.Empty,
                new Uri("ms-appx:///StartExperience/Images/webmanual.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button_o.png"),
                (Brush)Application.Current.Resources["mainMenuButtonBackgroundBrush"],
                SEButtonFlyoutMode.FunctionNameTooLong,
                string.Empty);

            // Uses the FunctionNameTooLong flyout mode with no description and an empty option
            // button text, like every other entry except Remote UI.
            easyInkDelivery = new FunctionUIInformation(
                IJPUMainFunction.EasyInkDelivery,
                App.Resources.GetString("IDS_COM_EID"),
                string.Empty,
                new Uri("ms-appx:///StartExperience/Images/inkdelivery.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button_o.png"),
                (Brush)Application.Current.Resources["mainMenuButtonBackgroundBrush"],
                SEButtonFlyoutMode.FunctionNameTooLong,
                string.Empty);

            // Last registered entry; adding a new function needs a new field, property and
            // construction here, or the lookup returns null for it.
            applicationPortal = new FunctionUIInformation(
                IJPUMainFunction.ApplicationPortal,
                App.Resources.GetString("IDS_EXP_APPLINK"),
                string.Empty,
                new Uri("ms-appx:///StartExperience/Images/app.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button.png"),
                new Uri("ms-appx:///StartExperience/Images/CE_Button_o.png"),
                (Brush)Application.Current.Resources["mainMenuButtonBackgroundBrush"],
                SEButtonFlyoutMode.FunctionNameTooLong,
                string.Empty);
        }
        
        /// <summary>
        /// Gets UI informations for support functions.
        /// </summary>
        public static FunctionUIInformation Support
        {
            get { return support; }
        }

        /// <summary>
        /// Gets UI informations for printer status functions.
        /// </summary>
        public static FunctionUIInformation PrinterStatus
        {
            get { return printerStatus; }
        }

        /// <summary>
        /// Gets UI informations for Ink & Paper functions.
        /// </summary>
        public static FunctionUIInformation InkModelNumber
        {
            get { return inkModelNumber; }
        }

        /// <summary>
        /// Gets UI informations for remote UI functions.
        /// </summary>
        public static FunctionUIInformation RemoteUI
        {
            get { return remoteUI; }
        }

        /// <summary>
        /// Gets UI informations for manual functions.
        /// </summary>
        public static FunctionUIInformation Manual
        {
            get { return manual; }
        }

        /// <summary>
        /// Gets UI informations for Easy Ink Delivery functions.
        /// </summary>
        public static FunctionUIInformation EasyInkDelivery
        {
            get { return easyInkDelivery; }
        }

        /// <summary>
        /// Gets UI informations for application portal.
        /// </summary>
        public static FunctionUIInformation ApplicationPortal
        {
            get { return applicationPortal; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionUIInformation" /> class.
        /// </summary>
        /// <param name="function">IJPUMainFunction.</param>
        /// <param name="title">Title.</param>
        /// <param name="description">Description.</param>
        /// <param name="imageUri">Image URI.</param>
        /// <param name="backgroundA">Background image A URI.</param>
        /// <param name="backgroundB">Background image B URI</param>
        /// <param name="backgroundBrush">Backgound brush.</param>
        /// <param name="flyoutMode">Flyout mode.</param>
        /// <param name="optionButtonText">Option button text.</param>
        private FunctionUIInformation(IJPUMainFunction function, string title, string description, Uri imageUri, Uri backgroundA, Uri backgroundB, Brush backgroundBrush, SEButtonFlyoutMode flyoutMode, string optionButtonText)
        {
            // All values are kept as given with no checks, so a null argument would surface only
            // when the tile uses it.
            this.function = function;
            this.title = title;
            this.description = description;
            this.imageUri = imageUri;
            this.backgroundUriA = backgroundA;
            this.backgroundUriB = backgroundB;
            this.backgroundBrush = backgroundBrush;
            this.flyoutMode = flyoutMode;
            this.optionButtonText = optionButtonText;

            // Registering here means a second instance for the same function would throw
            // ArgumentException from Dictionary.Add, which aborts the whole static initialization.
            items.Add(function, this);
        }

        /// <summary>
        /// Gets Title.
        /// </summary>
        public string Title
        {
            get { return this.title; }
        }

        /// <summary>
        /// Gets Description.
        /// </summary>
        public string Description
        {
            get { return this.description; }
        }

        /// <summary>
        /// Gets Image URI.
        /// </summary>
        public Uri ImageUri
        {
            get { return this.imageUri; }
        }

        /// <summary>
        /// Gets Background image A URI.
        /// </summary>
        public Uri BackgroundAUri
        {
            get { return this.backgroundUriA; }
        }

        /// <summary>
        /// Gets Background image B URI.
        /// </summary>
        public Uri BackgroundBUri
        {
            get { return this.backgroundUriB; }
        }

        /// <summary>
        /// Gets Function.
        /// </summary>
        public IJPUMainFunction Function
        {
            get { return this.function; }
        }

        /// <summary>
        /// Gets Background brush.
        /// </summary>
        public Brush BackgroundBrush
        {
            get { return this.backgroundBrush; }
        }

        /// <summary>
        /// Gets Flyout mode.
        /// </summary>
        public SEButtonFlyoutMode FlyoutMode
        {
            get { return this.flyoutMode; }
        }

        /// <summary>
        /// Gets option button text.
        /// </summary>
        public string OptionButtonText
        {
            get { return this.optionButtonText; }
        }
    }
}
