/*
 * Shows one printing parameter's feature options as a group of radio buttons and reports the
 * option the user picks. RadioControlData builds one RadioItemControlData per option and reuses
 * existing items by position on refresh, so bound buttons are updated in place. The control reads
 * the selected option from its data on Loaded or SetDataContext, then follows Checked events and
 * raises SelectedItemChanged with the chosen option. UpdateInterface passes new parameter
 * interfaces through to the data's Information.
 */
using System;
using System.Collections.ObjectModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Selnevel.IJ.IJPU.Log;
using System.ComponentModel;

// The User Control item template is documented at http://go.microsoft.com/fwlink/?LinkId=234236

namespace Selnevel.IJ.IJPU.Pref
{
	/// <summary>
	/// Interaction logic for RadioControl.xaml
	/// </summary>
	sealed partial class RadioControl : UserControl, IPreferenceControl
	{
		/// <summary>
		/// Last option known to be selected: seeded from the first item marked IsSelected, then
		/// replaced on each Checked; null until then or when no item is selected.
		/// </summary>
		FeatureOptionInformation selectedOption;
		public event EventHandler<FeatureOptionInformation> SelectedItemChanged;
		/// <summary>
		/// True only while SetDataContext assigns the DataContext; RadioButton_Checked returns
		/// early while it is set.
		/// </summary>
		bool eventCancelFlag;

		public RadioControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Reads the option from the button's item data and ignores senders that are not radio
		/// buttons or carry other data. The option is stored before SelectedItemChanged is raised,
		/// so handlers that read SelectedItem already see the new choice.
		/// </summary>
		private void RadioButton_Checked( System.Object sender, RoutedEventArgs e )
		{
			if ( eventCancelFlag )
			{
				Logger.TheLogger.WriteLog( "RadioControl.RadioButton_Checked() event was canceled." );
				return;
			}
			RadioButton rb = sender as RadioButton;
			if ( rb == null )
			{
				return;
			}
			RadioItemControlData data = rb.DataContext as RadioItemControlData;
			if ( data == null )
			{
				return;
			}

			Logger.TheLogger.WriteLog( "[OPERATION] RadioControl.Checked() Name={0} DisplayName={1} IsSelected={2}", data.Option.Name, data.Option.DisplayName, data.IsSelected );

			selectedOption = data.Option;
			if ( SelectedItemChanged != null )
			{
				SelectedItemChanged( this, data.Option );
			}
		}
		public FeatureOptionInformation SelectedItem
		{
			get
			{
				return this.selectedOption;
			}
		}

		/// <summary>
		/// Scans items in order and keeps the first one marked selected; if none is, selectedOption
		/// keeps its current value. SetDataContext also calls this with null event args, which this
		/// method does not read.
		/// </summary>
		private void UserControl_Loaded( object sender, RoutedEventArgs e )
		{
			RadioControlData data = this.DataContext as RadioControlData;
			if ( data == null )
			{
				return;
			}
			foreach ( RadioItemControlData itemData in data.RadioItems )
			{
				if ( itemData.IsSelected )
				{
					this.selectedOption = itemData.Option;
					return;
				}
			}
		}

		/// <summary>
		/// Rebinding re-evaluates IsChecked bindings, which can raise Checked; the flag suppresses
		/// SelectedItemChanged for the duration of this assignment only. SelectedItem is seeded
		/// again from the new data, as on Loaded.
		/// </summary>
		public void SetDataContext( object data )
		{
			this.eventCancelFlag = true;
			this.DataContext = data;
			this.eventCancelFlag = false;
			// Cleared before reseeding so an option from the old data does not remain when the new
			// data has no selected item.
			this.selectedOption = null;
			this.UserControl_Loaded( this, null );
		}

		/// <summary>
		/// The control never shrinks: when the list gets shorter, the previous height is kept as its
		/// minimum so the surrounding layout does not jump, and a longer list still grows it.
		/// </summary>
		private void radioItemsControl_SizeChanged( object sender, SizeChangedEventArgs e )
		{
			// Example: if the items shrink from 120 to 80 high, MinHeight becomes 120 and the
			// control stays 120 high.
			if ( e.NewSize.Height < e.PreviousSize.Height )
			{
				this.MinHeight = e.PreviousSize.Height;
			}
		}

		/// <summary>
		/// Checked is attached here rather than in XAML, so the TwoWay IsChecked binding has
		/// already applied the initial value before the handler can fire. A button loaded again
		/// keeps one handler.
		/// </summary>
		private void RadioButton_Loaded( object sender, RoutedEventArgs e )
		{
			RadioButton radio = sender as RadioButton;
			if ( radio != null )
			{
				// Removing a handler that is not attached does nothing, so this pair also works on
				// the first load.
				radio.Checked -= RadioButton_Checked;
				radio.Checked += RadioButton_Checked;
			}
		}

		/// <summary>
		/// Forwards the new interfaces to the parameter held by the current data; without
		/// RadioControlData as DataContext it only logs.
		/// </summary>
		public void UpdateInterface( IPrintingParameterInformation information )
		{
			RadioControlData data = this.DataContext as RadioControlData;
			if ( data == null )
			{
				Logger.TheLogger.WriteLog( "ComboControl.UpdateInterface() DataContext is null." );
				return;
			}
			data.Information.UpdateInternalInterfaces( information );
		}
	}

	/// <summary>
	/// Holds one parameter and the item list the radio buttons bind to; the collection instance is
	/// created once and kept, so bindings to RadioItems stay attached across UpdateData calls.
	/// </summary>
	sealed class RadioControlData
	{
		IPrintingParameterInformation parameterInformation;
		ObservableCollection<RadioItemControlData> radioItems;

		public RadioControlData( IPrintingParameterInformation parameterInformation )
		{
			radioItems = new ObservableCollection<RadioItemControlData>();
			this.UpdateData( parameterInformation );
		}

		public void UpdateData( IPrintingParameterInformation parameterInformation )
		{
			this.parameterInformation = parameterInformation;
			// An item is selected when its option compares equal with == to the parameter's value;
			// if that value is not a FeatureOptionInformation, currentOption is null and no item
			// is marked.
			FeatureOptionInformation currentOption = parameterInformation.GetValue() as FeatureOptionInformation;
			int index = 0;
			foreach ( FeatureOptionInformation info in parameterInformation.GetFeatureOptions() )
			{
				bool isSelected = false;
				if ( currentOption == info )
				{
					isSelected = true;
				}
				// Items are matched by position. Example: with 4 items and 3 options, items 0 to 2
				// are updated and the loop below removes item 3; with 2 items and 3 options, items
				// 0 and 1 are updated and one is added.
				if ( radioItems.Count == index )
				{
					// The parameter's Name becomes the radio group name; it is set only when an
					// item is created, and UpdateData leaves it unchanged.
					radioItems.Add( new RadioItemControlData( info, parameterInformation.Name, isSelected ) );
				}
				else
				{
					radioItems[ index ].UpdateData( info, isSelected );
				}
				index++;
			}
			// Removes from the end so the remaining indexes stay valid while trimming.
			for ( int i = radioItems.Count - 1; i >= index; i-- )
			{
				radioItems.RemoveAt( i );
			}
		}

		public string DisplayName
		{
			get
			{
				return parameterInformation.DisplayName;
			}
		} 

		public ObservableCollection<RadioItemControlData> RadioItems
		{
			get
			{
				return radioItems;
			}
		}

		public IPrintingParameterInformation Information
		{
			get
			{
				return this.parameterInformation;
			}
		}
	}

	/// <summary>
	/// View model for one radio button; raises PropertyChanged so a refresh through UpdateData
	/// changes the bound button without replacing it.
	/// </summary>
	sealed class RadioItemControlData : INotifyPropertyChanged
	{
		string groupName = String.Empty;
		FeatureOptionInformation information;
		Uri imageUri;
		bool isSelected;

		public event PropertyChangedEventHandler PropertyChanged;
		void notifyPropertyChanged( String propertyName )
		{
			if ( PropertyChanged != null )
			{
				PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
			}
		}

		public RadioItemControlData( FeatureOptionInformation information, string groupName, bool isSelected )
		{
			this.isSelected = isSelected;
			this.groupName = groupName;
			this.information = information;
			// If building the image address throws, the item has no image instead of failing
			// construction.
			try
			{
				this.imageUri = new Uri( "ms-appx:///Pref/Images/" + information.ImageFileName );
			}
			catch
			{
				this.imageUri = null;
			}
		}

		/// <summary>
		/// Unlike the IsSelected setter, this raises Text, ImageUri and IsSelected every time, even
		/// when nothing changed; RadioGroupName is not raised.
		/// </summary>
		public void UpdateData( FeatureOptionInformation information, bool isSelected )
		{
			this.isSelected = isSelected;
			this.information = information;
			try
			{
				this.imageUri = new Uri( "ms-appx:///Pref/Images/" + information.ImageFileName );
			}
			catch
			{
				this.imageUri = null;
			}

			this.notifyPropertyChanged( "Text" );
			this.notifyPropertyChanged( "ImageUri" );
			this.notifyPropertyChanged( "IsSelected" );
		}

		public String Text
		{
			get
			{
				return this.information.DisplayName;
			}
		}

		public Uri ImageUri
		{
			get
			{
				return this.imageUri;
			}
		}

		public string RadioGroupName
		{
			get
			{
				return this.groupName;
			}
		}

		public bool IsSelected
		{
			get
			{
				return this.isSelected;
			}
			// Notifies only on a real change, so writing the same value raises nothing.
			set
			{
				if ( this.isSelected != value )
				{
					this.isSelected = value;
					this.notifyPropertyChanged( "IsSelected" );
				}
			}
		}

		public FeatureOptionInformation Option
		{
			get
			{
				return this.information;
			}
		}
	}
}
