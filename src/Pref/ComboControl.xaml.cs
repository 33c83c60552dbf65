/*
 * Shows one feature's options in a combo box and reports only the changes the user makes.
 * SetDataContext binds a ComboControlData and selects its SelectedOption. UpdateInterface later
 * refreshes the feature information and moves the selection to the driver's current value. Both of
 * these set eventCancelFlag around their own selection changes, so comboBox_SelectionChanged drops
 * those changes and raises SelectedItemChanged only for the user's picks. ComboControlData reads
 * the option list and the current value once, when it is constructed.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Selnevel.IJ.IJPU.Log;

namespace Selnevel.IJ.IJPU.Pref
{
    /// <summary>
    /// 選択肢をコンボボックスで表示するプリファレンスコントロール
    /// </summary>
    sealed partial class ComboControl : UserControl, IPreferenceControl
    {
        /// <summary>
        /// 選択変更イベント（利用者が選択を変えたときだけ、選んだ FeatureOptionInformation で発生する）
        /// </summary>
        public event EventHandler<object> SelectedItemChanged;

        /// <summary>
        /// SetDataContext 中の選択変更を利用者の操作として通知しないためのフラグ
        /// </summary>
        private bool eventCancelFlag;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComboControl()
        {
            // The comboBox field stays null until InitializeComponent has looked it up, so
            // SelectedItem and the other members work only after this call.
            this.InitializeComponent();
        }

        /// <summary>
        /// 表示中の選択肢
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return this.comboBox.SelectedItem;
            }
        }

        /// <summary>
        /// DataContext を設定し、現在値の選択肢を選択する（この間の選択変更は通知しない）
        /// </summary>
        /// <param name="data">ComboControlData</param>
        public void SetDataContext(object data)
        {
            // The flag is raised before DataContext is assigned, so any SelectionChanged fired by
            // the rebinding or by the selection below is swallowed.
            this.eventCancelFlag = true;
            // The finally clears the flag even if an assignment throws; a flag left set would
            // silently drop every later user selection.
            try
            {
                this.DataContext = data;
                ComboControlData comboData = data as ComboControlData;
                // Data that is not a ComboControlData, including null, clears the selection.
                this.comboBox.SelectedItem = comboData == null ? null : comboData.SelectedOption;
            }
            finally
            {
                this.eventCancelFlag = false;
            }
        }

        /// <summary>
        /// IPreferenceControl.UpdateInterface()
        /// </summary>
        /// <param name="information">同じフィーチャーの新しい情報</param>
        public void UpdateInterface(IPrintingParameterInformation information)
        {
            ComboControlData data = this.DataContext as ComboControlData;
            // This happens when SetDataContext has not been given a ComboControlData; the new
            // information is then ignored.
            if (data == null)
            {
                Logger.TheLogger.WriteLog("ComboControl.UpdateInterface() DataContext is null.");
                return;
            }

            // The stored information is updated first, so the GetValue call below sees the
            // driver's new value.
            data.Information.UpdateInternalInterfaces(information);

            // ドライバが値を変えていたら表示を合わせる（選択肢のインスタンスは同じまま更新される）
            object current = data.Information.GetValue();
            // The object-typed != compares references, so a reselect happens only when the current
            // option is a different instance. A null value leaves the shown selection unchanged.
            if (current != null && current != this.comboBox.SelectedItem)
            {
                this.eventCancelFlag = true;
                try
                {
                    this.comboBox.SelectedItem = current;
                }
                finally
                {
                    this.eventCancelFlag = false;
                }
            }
        }

        /// <summary>
        /// コンボボックスの選択変更時の処理
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">イベントオブジェクト</param>
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.eventCancelFlag)
            {
                Logger.TheLogger.WriteLog("ComboControl.comboBox_SelectionChanged() event was canceled.");
                return;
            }

            // The as-cast yields null for any other item type; that only affects the logged name,
            // and the event still passes the raw item.
            FeatureOptionInformation selected = this.comboBox.SelectedItem as FeatureOptionInformation;
            Logger.TheLogger.WriteLog(
                "[OPERATION] ComboControl.SelectionChanged() Name={0}",
                selected == null ? "null" : selected.Name);

            if (this.SelectedItemChanged != null)
            {
                // The argument is the combo box item itself, which is normally an element of
                // ComboControlData.Options.
                this.SelectedItemChanged(this, this.comboBox.SelectedItem);
            }
        }
    }

    /// <summary>
    /// ComboControl の表示データ
    /// </summary>
    sealed class ComboControlData
    {
        /// <summary>
        /// フィーチャーの情報
        /// </summary>
        private IPrintingParameterInformation information;

        /// <summary>
        /// 選択肢（コンボボックスの項目）
        /// </summary>
        private FeatureOptionInformation[] options;

        /// <summary>
        /// 作成時点の現在値の選択肢
        /// </summary>
        private FeatureOptionInformation selectedOption;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="information">フィーチャーの情報</param>
        public ComboControlData(IPrintingParameterInformation information)
        {
            this.information = information;
            // The options and selected option are fetched once here. Later
            // UpdateInternalInterfaces calls do not refresh these two fields.
            this.options = information.GetFeatureOptions();
            // This is null when the current value is not a FeatureOptionInformation, and
            // SetDataContext then shows no selection.
            this.selectedOption = information.GetValue() as FeatureOptionInformation;
        }

        /// <summary>
        /// 表示名
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.information.DisplayName;
            }
        }

        /// <summary>
        /// 選択肢
        /// </summary>
        public FeatureOptionInformation[] Options
        {
            get
            {
                return this.options;
            }
        }

        /// <summary>
        /// 作成時点の現在値の選択肢（Options 内のインスタンス）
        /// </summary>
        public FeatureOptionInformation SelectedOption
        {
            get
            {
                return this.selectedOption;
            }
        }

        /// <summary>
        /// フィーチャーの情報
        /// </summary>
        public IPrintingParameterInformation Information
        {
            get
            {
                return this.information;
            }
        }
    }
}
