/*
 * Supplies fixed display data (title, icon, two background images, brush, flyout mode) for
 * application launch buttons, with one instance per ApplicationLaunchInformation value. Static
 * field initializers build four instances, and each constructor registers itself in the shared
 * items dictionary, so FromApplicationLaunchInformation can map a launch value back to its display
 * data. The initializers read localized strings and application resources, so the class must not
 * be touched before App.Resources and Application.Current resources are ready. Instances are
 * shared, so a title change made through ChangeTitleToArabic is seen by every caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using Selnevel.IJ.IJPU.CommonControl;

namespace Selnevel.IJ.IJPU.ApplicationPortal
{
    internal sealed class LaunchAppUIInformation : ISEButtonUIInformation
    {
        private string title;
        private Uri imageUri;
        private Uri backgroundUriA;
        private Uri backgroundUriB;
        private ApplicationLaunchInformation launchInformation;
        private Brush backgroundBrush;
        private SEButtonFlyoutMode flyoutMode;

        /// <summary>
        /// Static initializers run in textual order, so this dictionary exists before the four
        /// instances below add themselves to it; moving it below them would make the constructor's
        /// Add fail on a null dictionary.
        /// </summary>
        private static Dictionary<ApplicationLaunchInformation, LaunchAppUIInformation> items
            = new Dictionary<ApplicationLaunchInformation,LaunchAppUIInformation>();
        /// <summary>
        /// Returns null rather than throwing when no instance was registered for the given value.
        /// </summary>
        public static LaunchAppUIInformation FromApplicationLaunchInformation(ApplicationLaunchInformation launchInformation)
        {
            LaunchAppUIInformation uiInformation;
            if (!items.TryGetValue(launchInformation, out uiInformation))
            {
                return null;
            }
            return uiInformation;
        }

        /// <summary>
        /// All four instances share the same two background images, brush and flyout mode; they
        /// differ only in launch value, title resource and icon.
        /// </summary>
        private static LaunchAppUIInformation eppForRT
            = new LaunchAppUIInformation(ApplicationLaunchInformation.EPPforRT,
                #region parameter
                App.Resources.GetString("IDS_EXP_APP_EPPWSA"),
                new Uri("ms-appx:///ApplicationPortal/Images/EppWsa.png"),
                new Uri("ms-appx:///ApplicationPortal/Images/App_Button.png"),
                new Uri("ms-appx:///ApplicationPortal/Images/App_Button_O.png"),
                (Windows.UI.Xaml.Media.Brush)Windows.UI.Xaml.Application.Current.Resources["applicationButtonBackgroundBrush"],
                SEButtonFlyoutMode.FunctionNameTooLong
                #endregion
                );
        private static LaunchAppUIInformation ijCloudOnline
           = new LaunchAppUIInformation(ApplicationLaunchInformation.IJCO,
                #region parameter
                App.Resources.GetString("IDS_EXP_APP_IJCO"),
                new Uri("ms-appx:///ApplicationPortal/Images/ijco.png"),
                new Uri("ms-appx:///ApplicationPortal/Images/App_Button.png"),
                new Uri("ms-appx:///ApplicationPortal/Images/App_Button_O.png"),
                (Windows.UI.Xaml.Media.Brush)Windows.UI.Xaml.Application.Current.Resources["applicationButtonBackgroundBrush"],
                SEButtonFlyoutMode.FunctionNameTooLong
                #endregion
                );
        private static LaunchAppUIInformation eppPlus
            = new LaunchAppUIInformation(ApplicationLaunchInformation.EppPlus,
                #region parameter
                App.Resources.GetString("IDS_EXP_APP_EPPPLUS"),
                new Uri("ms-appx:///ApplicationPortal/Images/EppPlus.png"),
                new Uri("ms-appx:///ApplicationPortal/Images/App_Button.png"),
                new Uri("ms-appx:///ApplicationPortal/Images/App_Button_O.png"),
                (Windows.UI.Xaml.Media.Brush)Windows.UI.Xaml.Application.Current.Resources["applicationButtonBackgroundBrush"],
                SEButtonFlyoutMode.FunctionNameTooLong
                #endregion
                );
        /// <summary>
        /// This instance has no public property and can be reached only through
        /// FromApplicationLaunchInformation.
        /// </summary>
        private static LaunchAppUIInformation ijWeb
            = new LaunchAppUIInformation(ApplicationLaunchInformation.IJWeb,
                #region parameter
                App.Resources.GetString("IDS_EXP_APP_IJWEB"),
                new Uri("ms-appx:///ApplicationPortal/Images/uf.png"),
                new Uri("ms-appx:///ApplicationPortal/Images/App_Button.png"),
                new Uri("ms-appx:///ApplicationPortal/Images/App_Button_O.png"),
                (Windows.UI.Xaml.Media.Brush)Windows.UI.Xaml.Application.Current.Resources["applicationButtonBackgroundBrush"],
                SEButtonFlyoutMode.FunctionNameTooLong
                #endregion
                );

        public static LaunchAppUIInformation EppForRT
        { get { return eppForRT; } }
      
        public static LaunchAppUIInformation IJCloudOnline
        { get { return ijCloudOnline; } }
        public static LaunchAppUIInformation EppPlus
        { get { return eppPlus; } }

        /// <summary>
        /// Private, so the static fields above are the only instances.
        /// </summary>
        private LaunchAppUIInformation(ApplicationLaunchInformation launchInformation, string title,
            Uri imageUri, Uri backgroundA, Uri backgroundB,
            Brush backgroundBrush, SEButtonFlyoutMode flyoutMode)
        {
            this.launchInformation = launchInformation;
            this.title = title;
            this.imageUri = imageUri;
            this.backgroundUriA = backgroundA;
            this.backgroundUriB = backgroundB;
            this.backgroundBrush = backgroundBrush;
            this.flyoutMode = flyoutMode;
            // Dictionary.Add throws if two instances use the same launch value, which would fail
            // the type's static initialization.
            items.Add(launchInformation, this);
        }

        /// <summary>
        /// Appends a left-to-right mark after a trailing "+" in the title
        /// </summary>
        public void ChangeTitleToArabic()
        {
            // A null or empty title is left unchanged, which also guards the last-character index
            // below.
            if (string.IsNullOrEmpty(title))
            {
                return;
            }
            if (title[title.Length - 1] == '+')
            {
                // Inserting at Length appends to the end, so "Plus+" gets one extra trailing
                // character. A second call finds that mark, not '+', as the last character and
                // does nothing, so repeated calls add only one mark.
                title = title.Insert(title.Length, "\x200e");
            }
        }

        /// <summary>
        /// Leaves the title as it is, so a mark added by ChangeTitleToArabic stays.
        /// </summary>
        public void ChangeTitleToNotArabic()
        { }

        public string Title
        {
            get { return title; }
        }

        /// <summary>
        /// Always empty for launch buttons; OptionButtonText below is empty as well.
        /// </summary>
        public string Description
        {
            get { return string.Empty; }
        }

        public Uri ImageUri
        {
            get { return imageUri; }
        }

        public Uri BackgroundAUri
        {
            get { return backgroundUriA; }
        }

        public Uri BackgroundBUri
        {
            get { return backgroundUriB; }
        }

        public ApplicationLaunchInformation LaunchInformation
        {
            get { return launchInformation; }
        }

        public Brush BackgroundBrush
        {
            get { return backgroundBrush; }
        }

        public SEButtonFlyoutMode FlyoutMode
        {
            get { return flyoutMode; }
        }

        public string OptionButtonText
        {
            get { return string.Empty; }
        }
    }
}
