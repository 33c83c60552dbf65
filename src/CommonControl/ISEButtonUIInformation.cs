/*
 * Defines the read-only display data a button takes from its source object, plus the flyout modes
 * that data can choose between.
 */
using System;
using Windows.UI.Xaml.Media;

namespace Selnevel.IJ.IJPU.CommonControl
{
    internal interface ISEButtonUIInformation
    {
        Uri BackgroundAUri { get; }
        Uri BackgroundBUri { get; }
        Uri ImageUri { get; }
        string Title { get; }
        string Description { get; }
        Brush BackgroundBrush { get; }
        SEButtonFlyoutMode FlyoutMode { get; }
        string OptionButtonText { get; }
    }

    /// <summary>
    /// LaunchAppUIInformation always uses FunctionNameTooLong.
    /// </summary>
    internal enum SEButtonFlyoutMode
    {
        None,
        FunctionNameTooLong,
        AlwaysWithDescriptionAndTwoButtons
    }
}
