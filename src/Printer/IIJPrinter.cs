using System.Collections.Generic;
using Windows.Foundation;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// IJ プリンター 1 台の情報と操作
    /// </summary>
    internal interface IIJPrinter
    {
        /// <summary>
        /// デバイス ID を取得します。
        /// </summary>
        string DeviceID { get; }

        /// <summary>
        /// プリンターアイコン名 (キュー名) を取得します。
        /// </summary>
        string PrinterIconName { get; }

        /// <summary>
        /// モデル名を取得します。
        /// </summary>
        string ModelName { get; }

        /// <summary>
        /// モデルコードを取得します。
        /// </summary>
        string ModelCode { get; }

        /// <summary>
        /// プリンターが対応する IJPU のバージョンを取得します。
        /// </summary>
        IJPUVersion IJPUVersion { get; }

        /// <summary>
        /// 販売地域を取得します。プリンターが報告しない場合は null です。
        /// </summary>
        PrinterRegion PrinterRegion { get; }

        /// <summary>
        /// ヘッド識別地域を取得します。不明な場合は null です。
        /// </summary>
        InkHeadRegion PrintHeadRegion { get; }

        /// <summary>
        /// リモート UI のアドレスを取得します。なければ空文字です。
        /// </summary>
        string RemoteUIPath { get; }

        /// <summary>
        /// インク注文情報の ID (リソース ID) を取得します。なければ空文字です。
        /// </summary>
        string InkOrderInformationID { get; }

        /// <summary>
        /// 簡単インク交換の URL の状態を取得します。
        /// </summary>
        UrlIdStatus EidUrlChanged { get; }

        /// <summary>
        /// プリンターを読み直し、詳細情報 (ヘッド識別地域、販売地域、リモート UI、インク注文情報、EID の状態) を更新します。
        /// </summary>
        /// <returns>更新できた場合は true。プリンターがなくなっていた場合は false。</returns>
        bool UpdateDetailInformations();

        /// <summary>
        /// プリンターが対応するメイン機能をプリンターの順に取得します。
        /// </summary>
        /// <returns>メイン機能のリスト</returns>
        IAsyncOperation<IList<IJPUMainFunction>> GetFunctionList();

        /// <summary>
        /// プリンターと連携するアプリケーションをプリンターの順に取得します。
        /// </summary>
        /// <returns>アプリケーションの起動情報</returns>
        ApplicationLaunchInformation[] GetLaunchTargetApplications();

        /// <summary>
        /// 現在のインクタンクの情報を取得します。
        /// </summary>
        /// <param name="errorMessage">インク注文情報の表示文字列</param>
        /// <returns>インクタンクの情報。プリンターがなくなっていた場合は null。</returns>
        InkTank[] GetInkTankInformations(string errorMessage);

        /// <summary>
        /// 現在のバッテリー情報を取得します。
        /// </summary>
        /// <returns>バッテリー情報。バッテリーのないプリンターでは状態が NotUse。</returns>
        BatteryInformation GetBatteryInformation();
    }
}
