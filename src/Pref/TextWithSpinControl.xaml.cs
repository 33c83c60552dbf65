/*
 * Lets the user enter a whole number for one printing parameter by typing or with plus and minus
 * buttons, within minimum and maximum values read from the parameter. TextWithSpinControlData
 * parses the parameter's value and limits from strings and exposes the value as a number and as
 * text. The control changes it through updateCurrentValue, which refreshes which buttons are
 * enabled and raises CurrentValueChanged. Each text change is filtered against the last accepted
 * value, while the range is checked only when focus is lost; an out-of-range entry then reverts to
 * the value held at focus and InputErrorFound is raised. SpinButtonData supplies the four images
 * of each spin button.
 */
using System;
using System.Text.RegularExpressions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Selnevel.IJ.IJPU.Log;
using System.ComponentModel;

// The User Control item template is documented at http://go.microsoft.com/fwlink/?LinkId=234236

namespace Selnevel.IJ.IJPU.Pref
{
	public sealed partial class TextWithSpinControl : UserControl, IPreferenceControl
	{
		/// <summary>
		/// Limits used to enable buttons and validate entries; they stay 1 until
		/// valueTextBox_Loaded copies them from the data.
		/// </summary>
		int maxValue = 1;
		int minValue = 1;
		/// <summary>
		/// Set when the text is empty or zero; cleared at the start of each text change.
		/// </summary>
		bool isTextError;
		Windows.UI.Xaml.Media.SolidColorBrush focusedForegroundBrush = new Windows.UI.Xaml.Media.SolidColorBrush( Windows.UI.Colors.Black );


		public event EventHandler<EventArgs> InputErrorFound;
		public event EventHandler<int> CurrentValueChanged;

		TextWithSpinControlData data;

		/// <summary>
		/// Last value the text filter accepted, restored when a disallowed character is typed; -1
		/// marks an emptied text box.
		/// </summary>
		int pastvalue = 1;
		/// <summary>
		/// Value held when the text box got focus, restored on LostFocus if the entry is out of
		/// range.
		/// </summary>
		int initialvalue = 1;

		public TextWithSpinControl()
		{
			InitializeComponent();
			// Placeholder data with no parameter, so handlers find a data object before
			// SetDataContext; its limits are 1 and its value 0.
			this.DataContext = new TextWithSpinControlData( null );
			this.initializeImages();
		}

		public string CurrentValue
		{
			get
			{
				return this.valueTextBox.Text;
			}
		}

		public bool IsTextError
		{
			get
			{
				return this.isTextError;
			}
		}
		internal TextWithSpinControlData Data
		{
			get
			{
				return this.data;
			}
		}

		/// <summary>
		/// Sets the data both as the DataContext and as the data returned by Data.
		/// </summary>
		public void SetDataContext( object data )
		{
			// If data is not a TextWithSpinControlData, Data becomes null while the DataContext
			// still takes the object. minValue and maxValue are not reread here; they change only
			// when the text box raises Loaded.
			this.data = data as TextWithSpinControlData;
			this.DataContext = data;
		}

		void initializeImages()
		{
			this.plusButton.DataContext = new SpinButtonData( new Uri( "ms-appx:///Pref/Images/Plus.png" ),
				new Uri( "ms-appx:///Pref/Images/PlusPush.png" ),
				new Uri( "ms-appx:///Pref/Images/PlusHover.png" ),
				new Uri( "ms-appx:///Pref/Images/PlusGray.png" ) );
			this.minusButton.DataContext = new SpinButtonData( new Uri( "ms-appx:///Pref/Images/Minus.png" ),
				new Uri( "ms-appx:///Pref/Images/MinusPush.png" ),
				new Uri( "ms-appx:///Pref/Images/MinusHover.png" ),
				new Uri( "ms-appx:///Pref/Images/MinusGray.png" ) );
		}

		// we need a valid maxValue/minValue before any calling to updateButtonDisabledState()
		// so we need to get maxValue/minValue in loaded event and call updateButtonDisabledState() in this event 
		private void valueTextBox_Loaded( object sender, RoutedEventArgs e )
		{
			TextWithSpinControlData data = this.DataContext as TextWithSpinControlData;
			if ( data == null )
			{
				return;
			}
			minValue = data.MinValue;
			maxValue = data.MaxValue;
			updateButtonDisabledState( data.CurrentValue );
		}

		/// <summary>
		/// Keeps both spin buttons square, with sides equal to the text box height.
		/// </summary>
		private void valueTextBox_SizeChanged( object sender, Windows.UI.Xaml.SizeChangedEventArgs e )
		{
			this.plusButton.Height = e.NewSize.Height;
			this.plusButton.Width = e.NewSize.Height;
			this.minusButton.Height = e.NewSize.Height;
			this.minusButton.Width = e.NewSize.Height;
		}

		private void plusButton_Click( object sender, RoutedEventArgs e )
		{
			Logger.TheLogger.WriteLog( "[OPERATION] TextWithSpinControl.plusButton_Click()" );

			TextWithSpinControlData data = this.DataContext as TextWithSpinControlData;
			if ( data == null )
			{
				return;
			}
			// Example: with max 5 and value 5 the click changes nothing.
			if ( data.CurrentValue < maxValue )
			{
				updateCurrentValue( data.CurrentValue + 1, false );
			}
		}

		private void minusButton_Click( object sender, RoutedEventArgs e )
		{
			Logger.TheLogger.WriteLog( "[OPERATION] TextWithSpinControl.minusButton_Click()" );

			TextWithSpinControlData data = this.DataContext as TextWithSpinControlData;
			if ( data == null )
			{
				return;
			}
			if ( data.CurrentValue > minValue )
			{
				updateCurrentValue( data.CurrentValue - 1, false );
			}
		}

		/// <summary>
		/// Returns false only when there is no data. isforced makes the value apply and notify even
		/// when unchanged, so CurrentValueString is raised again and bindings reread the text.
		/// </summary>
		bool updateCurrentValue( int nextValue, bool isforced )
		{
			Logger.TheLogger.WriteLog( "TextWithSpinControl.updateCurrentValue() nextValue={0}", nextValue );
			TextWithSpinControlData data = this.DataContext as TextWithSpinControlData;
			if ( data == null )
			{
				Logger.TheLogger.WriteLog( "TextWithSpinControl.updateCurrentValue() data==null" );
				return false;
			}
			if ( isforced == false && data.CurrentValue == nextValue )
			{
				Logger.TheLogger.WriteLog( "TextWithSpinControl.updateCurrentValue() CurrentValue==nextValue" );
				return true;
			}
			// The setter raises CurrentValueString on every call, even for an unchanged value.
			data.CurrentValue = nextValue;
			updateButtonDisabledState( data.CurrentValue );
			if ( this.CurrentValueChanged != null )
			{
				this.CurrentValueChanged( this, nextValue );
			}
			return true;
		}

		/// <summary>
		/// Minimum is tested first, so when min equals max only plus is enabled. Example: min 1,
		/// max 99: value 1 enables only plus, 99 only minus, 50 both; a value below min such as 0
		/// also enables only plus.
		/// </summary>
		void updateButtonDisabledState( int currentValue )
		{
			bool plusButtonEnabled = false;
			bool minusButtonEnabled = false;
			if ( currentValue <= minValue )
			{
				minusButtonEnabled = false;
				plusButtonEnabled = true;
			}
			else if ( currentValue >= maxValue )
			{
				minusButtonEnabled = true;
				plusButtonEnabled = false;
			}
			else
			{
				minusButtonEnabled = true;
				plusButtonEnabled = true;
			}

			if ( this.plusButton.IsEnabled != plusButtonEnabled )
			{
				this.plusButton.IsEnabled = plusButtonEnabled;
			}
			if ( this.minusButton.IsEnabled != minusButtonEnabled )
			{
				this.minusButton.IsEnabled = minusButtonEnabled;
			}
		}

		private void valueTextBox_TextChanged( object sender, Windows.UI.Xaml.Controls.TextChangedEventArgs e )
		{
			Logger.TheLogger.WriteLog( "TextWithSpinControl.TextChanged() " + this.valueTextBox.Text );
			this.isTextError = false;

			TextBox currentTextBox = ( TextBox )sender;
			// Anything but digits, including a minus sign, and digits beyond Int32.MaxValue are
			// reverted to the last accepted value and the caret goes to the end. An empty string
			// matches and is handled below.
			int parsedValue;
			// Example: "12a" with pastvalue 12 forces the value back to 12, raising
			// CurrentValueChanged with 12.
			if ( !new Regex( "^[0-9]*$" ).IsMatch( currentTextBox.Text )
				|| ( currentTextBox.Text.Length > 0 && !int.TryParse( currentTextBox.Text, out parsedValue ) ) )
			{
				this.updateCurrentValue( this.pastvalue, true );
				currentTextBox.SelectionStart = currentTextBox.Text.Length;
				return;
			}

			// Example: typing 0 sets isTextError yet still stores 0 and raises
			// CurrentValueChanged; numbers out of range, such as 500 with max 99, also pass here
			// and are caught only on LostFocus.
			if ( currentTextBox.Text.Equals( String.Empty ) == false )
			{
				this.pastvalue = int.Parse( currentTextBox.Text );

				if ( pastvalue == 0 )
				{
					this.isTextError = true;
				}

				this.updateCurrentValue( pastvalue, false );
			}
			else
			{
				// Emptied text leaves CurrentValue unchanged; if a rejected character follows, -1
				// is restored, which CurrentValueString shows as empty text.
				this.pastvalue = -1;
				this.isTextError = true;
			}
		}

		/// <summary>
		/// True only for text that parses as an int from minValue to maxValue inclusive; empty text
		/// fails the parse.
		/// </summary>
		bool validateValueString( string targetValueString )
		{
			int tempValue;
			if ( !int.TryParse( targetValueString, out tempValue ) )
			{
				return false;
			}
			if ( tempValue < this.minValue || tempValue > this.maxValue )
			{
				return false;
			}
			return true;
		}

		private void valueTextBox_LostFocus( object sender, RoutedEventArgs e )
		{
			// Replaces the focus color set in GotFocus with the app's TextBoxForegroundBrush
			// resource.
			this.valueTextBox.Foreground = ( SolidColorBrush )Application.Current.Resources[ "TextBoxForegroundBrush" ];
			string targetString = this.valueTextBox.Text;
			if ( !this.validateValueString( targetString ) )
			{
				TextWithSpinControlData data = this.DataContext as TextWithSpinControlData;
				if ( data != null )
				{
					// Reverts to the value from when focus was gained, and tells the owner that value
					// too, since typing already gave it the rejected one; InputErrorFound then tells
					// the owner the entry was rejected.
					this.updateCurrentValue( this.initialvalue, true );
					this.valueTextBox.SelectionStart = this.valueTextBox.Text.Length;
					this.updateButtonDisabledState( data.CurrentValue );
				}
				if ( this.InputErrorFound != null )
				{
					this.InputErrorFound( this, EventArgs.Empty );
				}
				Logger.TheLogger.WriteLog( "TextWithSpinControl.TextChanged() validation failed." );
				return;
			}
			// After typing, CurrentValue already holds this number, so this call then returns
			// without raising CurrentValueChanged again.
			this.updateCurrentValue( int.Parse( targetString ), false );
		}

		private void valueTextBox_GotFocus( object sender, RoutedEventArgs e )
		{
			this.valueTextBox.Foreground = focusedForegroundBrush;
			// Both the value to restore on LostFocus and the typing baseline start from the text
			// shown when focus arrives.
			this.initialvalue = int.Parse( this.valueTextBox.Text );
			this.pastvalue = this.initialvalue;
		}


		/// <summary>
		/// Forwards new interfaces to the parameter held by the current data; logs and returns when
		/// the DataContext is not TextWithSpinControlData.
		/// </summary>
		public void UpdateInterface( IPrintingParameterInformation information )
		{
			TextWithSpinControlData data = this.DataContext as TextWithSpinControlData;
			if ( data == null )
			{
				Logger.TheLogger.WriteLog( "ComboControl.UpdateInterface() DataContext is null." );
				return;
			}
			data.Information.UpdateInternalInterfaces( information );
		}
	}

	/// <summary>
	/// View model for the value and its limits; the value and both limits are read from the
	/// parameter as strings.
	/// </summary>
	sealed class TextWithSpinControlData : INotifyPropertyChanged
	{
		IPrintingParameterInformation parameter;
		int currentValue;

		public event PropertyChangedEventHandler PropertyChanged;
		void notifyPropertyChanged( String propertyName )
		{
			if ( PropertyChanged != null )
			{
				PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
			}
		}

		/// <summary>
		/// A missing or unparsable value gives 0; with no parameter the value also stays 0.
		/// </summary>
		public TextWithSpinControlData( IPrintingParameterInformation parameter )
		{
			this.parameter = parameter;
			if ( this.parameter != null )
			{
				int current = 0;
				string val = this.parameter.GetValue() as string;
				if ( val != null )
				{
					int.TryParse( val, out current );
				}
				currentValue = current;
			}
		}

		public int CurrentValue
		{
			get
			{
				return this.currentValue;
			}
			set
			{
				if ( this.currentValue != value )
				{
					this.currentValue = value;
					this.notifyPropertyChanged( "CurrentValue" );
				}
				this.notifyPropertyChanged( "CurrentValueString" );
			}
		}

		public string CurrentValueString
		{
			get
			{
				// Negative values, such as the -1 stored after the text was emptied, show as empty
				// text.
				if ( this.currentValue < 0 )
				{
					return String.Empty;
				}
				return this.currentValue.ToString();
			}
		}

		public string DisplayName
		{
			get
			{
				if ( this.parameter == null )
				{
					return String.Empty;
				}
				return this.parameter.DisplayName;
			}
		}

		/// <summary>
		/// With a parameter, a missing or unparsable MaxValue entry gives 0; only a missing
		/// parameter gives 1.
		/// </summary>
		public int MaxValue
		{
			get
			{
				if ( this.parameter == null )
				{
					return 1;
				}
				if ( this.parameter != null )
				{
					int value = 0;
					string val = this.parameter.GetValueInformation( "MaxValue" ) as string;
					if ( val != null )
					{
						int.TryParse( val, out value );
					}
					return value;
				}
				return 1;
			}
		}

		/// <summary>
		/// Parsed like MaxValue from the MinValue entry: 0 when missing or unparsable, 1 without a
		/// parameter.
		/// </summary>
		public int MinValue
		{
			get
			{
				if ( this.parameter == null )
				{
					return 1;
				}
				if ( this.parameter != null )
				{
					int value = 0;
					string val = this.parameter.GetValueInformation( "MinValue" ) as string;
					if ( val != null )
					{
						int.TryParse( val, out value );
					}
					return value;
				}
				return 1;
			}
		}

		public IPrintingParameterInformation Information
		{
			get
			{
				return this.parameter;
			}
		}

		public void UpdateInterfaces( IPrintingParameterInformation info )
		{
			this.parameter.UpdateInternalInterfaces( info );
		}
	}

	/// <summary>
	/// Image addresses for one spin button's normal, pressed, hover and disabled looks. The
	/// constructor takes them as normal, push, hover, disabled, an order that differs from the
	/// fields.
	/// </summary>
	sealed class SpinButtonData
	{
		Uri normalUri;
		Uri hoverUri;
		Uri disableUri;
		Uri pushUri;

		public SpinButtonData( Uri normalUri, Uri pushUri, Uri hoverUri, Uri disabledUri )
		{
			this.normalUri = normalUri;
			this.hoverUri = hoverUri;
			this.disableUri = disabledUri;
			this.pushUri = pushUri;
		}

		public Uri NormalImageUri
		{
			get
			{
				return this.normalUri;
			}
			set
			{
				this.normalUri = value;
			}
		}

		public Uri HoverImageUri
		{
			get
			{
				return this.hoverUri;
			}
			set
			{
				this.hoverUri = value;
			}
		}

		public Uri DisableImageUri
		{
			get
			{
				return this.disableUri;
			}
			set
			{
				this.disableUri = value;
			}
		}

		public Uri PushImageUri
		{
			get
			{
				return this.pushUri;
			}
			set
			{
				this.pushUri = value;
			}
		}
	}
}
