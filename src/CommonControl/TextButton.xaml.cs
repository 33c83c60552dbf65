/*
 * Implements a text button control that shows different visual states for pointer and keyboard
 * focus, and turns taps and Enter or Space key releases into one Clicked event. Text is kept in a
 * plain field. Both input handlers raise Clicked the same way, after checking for subscribers.
 */
namespace Selnevel.IJ.IJPU.CommonControl
{
	using System;
	using System.Runtime.InteropServices.WindowsRuntime;
	using Windows.Foundation;
	using Windows.Foundation.Collections;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using Windows.UI.Xaml.Controls.Primitives;
	using Windows.UI.Xaml.Data;
	using Windows.UI.Xaml.Input;
	using Windows.UI.Xaml.Media;
	using Windows.UI.Xaml.Navigation;

	/// <summary>
	/// 通常用ボタン
	/// </summary>
	public sealed partial class TextButton : UserControl
	{
		#region Variables
		/// <summary>
		/// Starts as an empty string, so Text returns null only if null is assigned.
		/// </summary>
		private string text = string.Empty;
		#endregion

		#region Public Properties
		/// <summary>
		/// ボタン文字列
		/// </summary>
		public string Text
		{
			set 
			{
				// Only stores the value; nothing here raises a change notification or updates the
				// display.
				this.text = value;
			}

			get 
			{
				return this.text;
			}
		}
		#endregion

		#region EventHandler
		/// <summary>
		/// ボタンが押されたイベント
		/// </summary>
		public event EventHandler Clicked;
		#endregion

		#region Public Method
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TextButton()
		{
			// Loads the markup-generated part of the control; named elements are not usable before
			// this runs.
			this.InitializeComponent();
		}
		#endregion

		#region Private Method
		/// <summary>
		/// GotFocus
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">RoutedEventArgs</param>
		private void root_GotFocus(object sender, RoutedEventArgs e)
		{
			// Programmatic focus matches neither branch, so the visual state stays unchanged.
			if (this.FocusState == FocusState.Pointer)
			{
				VisualStateManager.GoToState(this, "PointerFocused", false);
			}
			else if (this.FocusState == FocusState.Keyboard)
			{
				VisualStateManager.GoToState(this, "Focused", false);
			}
		}

		/// <summary>
		/// LostFocus
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">RoutedEventArgs</param>
		private void root_LostFocus(object sender, RoutedEventArgs e)
		{
			// Resets no matter how focus was obtained.
			VisualStateManager.GoToState(this, "Unfocused", false);
		}

		/// <summary>
		/// Tapped
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">TappedRoutedEventArgs</param>
		private void mainGrid_Tapped(object sender, TappedRoutedEventArgs e)
		{
			// Skipped when nothing has subscribed, so a tap with no listeners does nothing.
			if (null != this.Clicked)
			{
				this.Clicked(this, new EventArgs());
			}
		}

		/// <summary>
		/// KeyUp
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">KeyRoutedEventArgs</param>
		private void root_KeyUp(object sender, KeyRoutedEventArgs e)
		{
			// Acts on key release rather than key press; every other key is ignored.
			if (e.Key == Windows.System.VirtualKey.Enter
				|| e.Key == Windows.System.VirtualKey.Space)
			{
				if (null != this.Clicked)
				{
					this.Clicked(this, new EventArgs());
				}
			}
		}
		#endregion
	}
}
