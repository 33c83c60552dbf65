/*
 * Wraps one installed printer from PrinterStore as an IIJPrinter. The constructor copies the
 * identity fields, the IJPU version and the function and application name arrays once.
 * setDetailInformations fills the region, remote UI, ink order and EID fields, and
 * UpdateDetailInformations runs it again against a fresh lookup by device ID. Ink tanks and
 * battery are never cached: each call looks the printer up again and converts its strings to enums
 * through parseOrDefault, so unknown names fall back to a default instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Printers;
using Windows.Foundation;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// インストールされている IJ プリンター 1 台。
    /// 基本情報は作成時に読み、インク・バッテリーは問い合わせのたびにプリンターから読み直す。
    /// </summary>
    internal sealed class IJPrinter : IIJPrinter
    {
        /// <summary>
        /// プリンターが報告する機能名 (作成時のもの、プリンターの順)
        /// </summary>
        private readonly string[] functions;

        /// <summary>
        /// プリンターが報告するアプリケーション名 (作成時のもの、プリンターの順)
        /// </summary>
        private readonly string[] applications;

        /// <summary>
        /// 販売地域。報告がなければ null。
        /// </summary>
        private PrinterRegion printerRegion;

        /// <summary>
        /// ヘッド識別地域。不明なら null。
        /// </summary>
        private InkHeadRegion printHeadRegion;

        /// <summary>
        /// リモート UI のアドレス
        /// </summary>
        private string remoteUIPath;

        /// <summary>
        /// インク注文情報の ID
        /// </summary>
        private string inkOrderInformationID;

        /// <summary>
        /// 簡単インク交換の URL の状態
        /// </summary>
        private UrlIdStatus eidUrlChanged;

        /// <summary>
        /// IJPrinter クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="printer">インストールされているプリンター</param>
        public IJPrinter(InstalledPrinter printer)
        {
            this.DeviceID = printer.DeviceId;
            this.PrinterIconName = printer.QueueName;
            this.ModelName = printer.ModelName;
            this.ModelCode = printer.ModelCode;
            // Enum.Parse accepts a member name or a numeric string and throws on anything else, so
            // a version string outside the IJPUVersion names stops construction; there is no
            // fallback here as there is in parseOrDefault.
            this.IJPUVersion = Enum.Parse<IJPUVersion>(printer.IjpuVersion);
            // The arrays are cloned so this instance keeps the lists from creation time;
            // UpdateDetailInformations never refreshes them, so GetFunctionList and
            // GetLaunchTargetApplications keep reporting what the printer listed at construction.
            this.functions = (string[])printer.Functions.Clone();
            this.applications = (string[])printer.Applications.Clone();
            this.setDetailInformations(printer);
        }

        /// <summary>
        /// デバイス ID を取得します。
        /// </summary>
        public string DeviceID { get; }

        /// <summary>
        /// プリンターアイコン名 (キュー名) を取得します。
        /// </summary>
        public string PrinterIconName { get; }

        /// <summary>
        /// モデル名を取得します。
        /// </summary>
        public string ModelName { get; }

        /// <summary>
        /// モデルコードを取得します。
        /// </summary>
        public string ModelCode { get; }

        /// <summary>
        /// プリンターが対応する IJPU のバージョンを取得します。
        /// </summary>
        public IJPUVersion IJPUVersion { get; }

        /// <summary>
        /// 販売地域を取得します。プリンターが報告しない場合は null です。
        /// </summary>
        public PrinterRegion PrinterRegion
        {
            get { return this.printerRegion; }
        }

        /// <summary>
        /// ヘッド識別地域を取得します。不明な場合は null です。
        /// </summary>
        public InkHeadRegion PrintHeadRegion
        {
            get { return this.printHeadRegion; }
        }

        /// <summary>
        /// リモート UI のアドレスを取得します。なければ空文字です。
        /// </summary>
        public string RemoteUIPath
        {
            get { return this.remoteUIPath; }
        }

        /// <summary>
        /// インク注文情報の ID (リソース ID) を取得します。なければ空文字です。
        /// </summary>
        public string InkOrderInformationID
        {
            get { return this.inkOrderInformationID; }
        }

        /// <summary>
        /// 簡単インク交換の URL の状態を取得します。
        /// </summary>
        public UrlIdStatus EidUrlChanged
        {
            get { return this.eidUrlChanged; }
        }

        /// <summary>
        /// プリンターをデバイス ID で読み直し、詳細情報を更新します。
        /// </summary>
        /// <returns>更新できた場合は true。プリンターがなくなっていた場合は false。</returns>
        public bool UpdateDetailInformations()
        {
            // The lookup uses the device ID captured at construction; the identity properties stay
            // as they were and only the fields written by setDetailInformations change.
            InstalledPrinter printer = PrinterStore.FindByDeviceId(this.DeviceID);
            if (printer == null)
            {
                Selnevel.IJ.IJPU.Log.Logger.TheLogger.WriteLog("IJPrinter.UpdateDetailInformations() printer not found. printerIconName={0}", this.PrinterIconName);
                // Returning false leaves every detail field holding its previous value rather than
                // clearing it.
                return false;
            }

            this.setDetailInformations(printer);
            return true;
        }

        /// <summary>
        /// プリンターが対応するメイン機能をプリンターの順に取得します。知らない機能名は除きます。
        /// </summary>
        /// <returns>メイン機能のリスト</returns>
        public IAsyncOperation<IList<IJPUMainFunction>> GetFunctionList()
        {
            // The filtering runs on a thread-pool task and is exposed as a WinRT IAsyncOperation.
            return Task.Run<IList<IJPUMainFunction>>(() =>
            {
                List<IJPUMainFunction> list = new List<IJPUMainFunction>();
                foreach (string name in this.functions)
                {
                    // 名前の完全一致だけを受け付ける (数字の文字列などは機能名ではない)
                    if (Enum.IsDefined(typeof(IJPUMainFunction), name))
                    {
                        // Manual is an alias with the same value as WebManual, so a reported name
                        // of either form adds the same value.
                        list.Add(Enum.Parse<IJPUMainFunction>(name));
                    }
                }

                return list;
            }).AsAsyncOperation();
        }

        /// <summary>
        /// プリンターと連携するアプリケーションをプリンターの順に取得します。
        /// </summary>
        /// <returns>アプリケーションの起動情報</returns>
        public ApplicationLaunchInformation[] GetLaunchTargetApplications()
        {
            // The result has exactly one entry per stored application name, in the same order.
            ApplicationLaunchInformation[] informations = new ApplicationLaunchInformation[this.applications.Length];
            for (int i = 0; i < informations.Length; i++)
            {
                informations[i] = ApplicationLaunchInformation.FromName(this.applications[i]);
            }

            return informations;
        }

        /// <summary>
        /// 現在のインクタンクの情報をプリンターから読み直して取得します。
        /// </summary>
        /// <param name="errorMessage">インク注文情報の表示文字列 (使用しない)</param>
        /// <returns>インクタンクの情報。プリンターがなくなっていた場合は null。</returns>
        public InkTank[] GetInkTankInformations(string errorMessage)
        {
            InstalledPrinter printer = PrinterStore.FindByDeviceId(this.DeviceID);
            if (printer == null)
            {
                // A vanished printer yields null, while a printer with no tanks yields an empty
                // array, so callers can tell the two apart.
                return null;
            }

            InkTank[] tanks = new InkTank[printer.InkTanks.Length];
            for (int i = 0; i < tanks.Length; i++)
            {
                InkTankState state = printer.InkTanks[i];
                // Status strings that are not exact enum names map to Unknown; Remain and
                // MessageId are passed through without checks.
                tanks[i] = new InkTank(
                    state.Remain,
                    IJPrinter.parseOrDefault(state.RemainStatus, InkRemainStatus.Unknown),
                    new InkColor(state.Color),
                    state.MessageId,
                    IJPrinter.parseOrDefault(state.Status, InkStatus.Unknown));
            }

            return tanks;
        }

        /// <summary>
        /// 現在のバッテリー情報をプリンターから読み直して取得します。
        /// </summary>
        /// <returns>バッテリー情報。バッテリーのないプリンター、またはなくなったプリンターでは状態が NotUse。</returns>
        public BatteryInformation GetBatteryInformation()
        {
            InstalledPrinter printer = PrinterStore.FindByDeviceId(this.DeviceID);
            if (printer == null || printer.Battery == null)
            {
                // A missing printer and a printer without a battery both give NotUse with level 0,
                // so the result alone does not say which case occurred.
                return new BatteryInformation(BatteryState.NotUse, 0);
            }

            // An unrecognised state string also becomes NotUse, but Level is still taken from the
            // report.
            return new BatteryInformation(
                IJPrinter.parseOrDefault(printer.Battery.State, BatteryState.NotUse),
                printer.Battery.Level);
        }

        /// <summary>
        /// 名前が列挙値の名前と完全に一致すればその値を、そうでなければ既定値を返します。
        /// </summary>
        /// <typeparam name="T">列挙型</typeparam>
        /// <param name="name">名前</param>
        /// <param name="defaultValue">一致しない場合の値</param>
        /// <returns>列挙値</returns>
        private static T parseOrDefault<T>(string name, T defaultValue)
            where T : struct, Enum
        {
            // The match is an exact, case-sensitive name comparison, and numeric text is not a
            // defined name. For BatteryState with default NotUse, "Charging" gives Charging, while
            // "charging" and "2" both give NotUse. Enum.IsDefined throws ArgumentNullException for
            // a null name, so a null input is not mapped to the default.
            if (Enum.IsDefined(typeof(T), name))
            {
                return Enum.Parse<T>(name);
            }

            return defaultValue;
        }

        /// <summary>
        /// プリンターの報告から詳細情報を設定します。
        /// </summary>
        /// <param name="printer">インストールされているプリンター</param>
        private void setDetailInformations(InstalledPrinter printer)
        {
            // A null or empty region string becomes a null object, which is how PrinterRegion and
            // PrintHeadRegion signal that nothing was reported.
            this.printHeadRegion = string.IsNullOrEmpty(printer.HeadRegion) ? null : new InkHeadRegion(printer.HeadRegion);
            this.printerRegion = string.IsNullOrEmpty(printer.PrinterRegion) ? null : new PrinterRegion(printer.PrinterRegion);
            // These strings are stored as reported.
            this.remoteUIPath = printer.RemoteUIAddress;
            this.inkOrderInformationID = printer.InkOrderInformationId;
            // An unknown EID status name falls back to UrlIdStatus.None.
            this.eidUrlChanged = IJPrinter.parseOrDefault(printer.EidUrlStatus, UrlIdStatus.None);
        }
    }
}
