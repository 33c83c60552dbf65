/*
 * Shows a progress ring over a panel area and blocks input under it, using a reference count so
 * that nested Show/Hide pairs act as one. The first ShowProgressRing turns off hit testing for
 * every element under the untouchable root, saving each old value in a dictionary, and swallows
 * key presses there. It also moves focus onto the ring and starts a background delay. When the
 * delay ends, the completion event marshals to the ring's dispatcher and makes the ring visible if
 * the count is still above zero. The last HideProgressRing detaches that event, collapses the ring
 * and restores the saved hit-test values and focus.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Selnevel.IJ.IJPU.CommonControl
{
    /// <summary>
    /// プログレスリングヘルパー
    /// </summary>
    internal sealed partial class ProgressRingHelper
    {
        /// <summary>
        /// プログレスリング
        /// </summary>
        private ProgressRing progressRing;

        /// <summary>
        /// ユーザー操作不能領域のルート
        /// </summary>
        private Panel untouchableRoot;

        /// <summary>
        /// クラス内の処理を待機する時間（ミリ秒）
        /// </summary>
        private int waitMilliseconds;

        /// <summary>
        /// 待機処理中のアクション
        /// </summary>
        private IAsyncAction waitAction;

        /// <summary>
        /// ユーザー操作不能領域下で維持されたフォーカスコントロール
        /// </summary>
        private Control focusedControl;

        /// <summary>
        /// フォーカスの状態
        /// </summary>
        private FocusState focusState;

        /// <summary>
        /// 排他制御用オブジェクト
        /// </summary>
        /// <remarks>
        /// ShowProgressRing と HideProgressRing でセットで呼ばれないことを考慮して
        /// lock を併用する。
        /// </remarks>
        private Object referenceLock = new Object();

        /// <summary>
        /// 表示フラグ
        /// </summary>
        private int referenceCount;

        /// <summary>
        /// ユーザー操作不能領域下でユーザー操作可能かのフラグを保持する辞書
        /// </summary>
        /// <remarks>
        /// true がユーザー操作可能状態
        /// </remarks>
        private Dictionary<UIElement, bool> disableControlDictionary =
            new Dictionary<UIElement, bool>();

        /// <summary>
        /// クラス内の待機終了時イベント
        /// </summary>
        private event EventHandler waitCompleted;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="progressRing">対象プログレスリング</param>
        /// <param name="untouchableRoot">ユーザー操作不能領域のルート</param>
        /// <param name="waitMilliseconds">クラス内で処理を待機する時間（ミリ秒）</param>
        public ProgressRingHelper(ProgressRing progressRing, Panel untouchableRoot, int waitMilliseconds)
        {
            // Only the ring is required; untouchableRoot may be null, in which case input blocking
            // and restoring are skipped and the helper only manages the ring.
            if (progressRing == null)
            {
                throw new ArgumentException("progressRing == null");
            }

            this.progressRing = progressRing;
            this.untouchableRoot = untouchableRoot;
            // A value of zero or less means no delay, so the ring becomes visible as soon as the
            // dispatcher runs the update.
            this.waitMilliseconds = waitMilliseconds;
        }

        /// <summary>
        /// プログレスリングを表示する
        /// </summary>
        public void ShowProgressRing()
        {
            lock (this.referenceLock)
            {
                // The counter is guarded by referenceLock so that concurrent Show and Hide calls
                // see consistent transitions.
                this.referenceCount++;

                // Only the 0 to 1 transition does work. For example, Show, Show, Hide, Hide gives
                // counts 1, 2, 1, 0: the first Show displays the ring, and only the final Hide
                // removes it.
                if (this.referenceCount == 1)
                {
                    this.showProgressRing();
                }
            }
        }

        /// <summary>
        /// プログレスリングを非表示にする
        /// </summary>
        public void HideProgressRing()
        {
            lock (this.referenceLock)
            {
                // Only the last Hide, when the count drops from 1 to 0, hides the ring; an
                // unmatched Hide leaves the count at 0.
                if (this.referenceCount == 1)
                {
                    // hideProgressRing runs while the count is still 1, before the decrement
                    // below.
                    this.hideProgressRing();
                }

                if (this.referenceCount > 0)
                {
                    this.referenceCount--;
                }
            }
        }

        /// <summary>
        /// 指定したミリ秒が経過するまで待機する
        /// </summary>
        /// <param name="millisecond">待機する時間（ミリ秒）</param>
        /// <returns>スレッドのハンドル</returns>
        private IAsyncAction wait(int millisecond)
        {
            return Task.Run(() =>
                {
                    if (this.waitMilliseconds > 0)
                    {
                        // The event is never set, so WaitOne simply times out after the given
                        // milliseconds, blocking this thread-pool thread as a sleep.
                        ManualResetEvent resetEvent = new ManualResetEvent(false);
                        resetEvent.WaitOne(millisecond);
                        resetEvent.Dispose();
                    }

                    // The event is raised on the thread-pool thread. If hideProgressRing has
                    // already removed the handler, there is no subscriber and nothing happens.
                    if (this.waitCompleted != null)
                    {
                        this.waitCompleted(this, EventArgs.Empty);
                    }
                }).AsAsyncAction();
        }

        /// <summary>
        /// プログレスリング表示処理
        /// </summary>
        private void showProgressRing()
        {
            // Input is blocked before the delay starts, so the area is untouchable even during the
            // period when the ring is not yet visible.
            this.disableUserOperation();

            // The handler is subscribed before the wait starts, so a zero-length delay cannot
            // finish before anyone is listening.
            this.waitCompleted += this.waitCompletedHandler;

            this.waitAction = this.wait(this.waitMilliseconds);
        }

        /// <summary>
        /// プログレスリング非表示処理
        /// </summary>
        private void hideProgressRing()
        {
            // The handler is detached first, so a delay that ends after this point no longer
            // schedules a visibility update.
            this.waitCompleted -= this.waitCompletedHandler;

            if (this.waitAction != null)
            {
                // Any exception from Cancel or Close is swallowed, and waitAction is cleared
                // either way, so the next Show starts with no stale action.
                try
                {
                    this.waitAction.Cancel();
                    this.waitAction.Close();
                    this.waitAction = null;
                }
                catch
                {
                    this.waitAction = null;
                }
            }

            if (this.progressRing.Visibility == Visibility.Visible)
            {
                this.progressRing.Visibility = Visibility.Collapsed;
            }

            this.enableUserOperation();
        }

        /// <summary>
        /// クラス内の待機終了イベントハンドラメソッド
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private async void waitCompletedHandler(object sender, EventArgs e)
        {
            // The handler runs on a thread-pool thread, so the visibility change is queued onto
            // the ring's UI dispatcher.
            IAsyncAction waitDisplayAction =
                this.progressRing.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, this.updateProgressRingVisibility);
            await waitDisplayAction;
            AwaitHelper.WaitChangingStatus(waitDisplayAction);
            waitDisplayAction.Close();
        }

        /// <summary>
        /// ユーザー操作不能領域下でユーザー操作を抑制する
        /// </summary>
        private void disableUserOperation()
        {
            if (this.untouchableRoot == null)
            {
                return;
            }

            // Paired with the removal in enableUserOperation, so each show/hide cycle attaches
            // exactly one KeyDown handler.
            this.untouchableRoot.KeyDown += this.untouchableRoot_KeyDown;

            this.disableUserOperationCore(this.untouchableRoot);
        }

        /// <summary>
        /// ユーザー操作不能領域下でユーザー操作を抑制するコア
        /// </summary>
        /// <param name="panel">ユーザー操作不能領域下のパネル</param>
        private void disableUserOperationCore(Panel panel)
        {
            // Depth first, panels inside a ContentControl's Content and nested panels are
            // processed before the element itself. The original IsHitTestVisible of each visited
            // element is recorded. Dictionary.Add throws on a repeated key, so each element must
            // be reached only once per cycle; enableUserOperation clears the dictionary for this
            // reason.
            foreach (UIElement uiElement in panel.Children)
            {
                ContentControl contentControl = uiElement as ContentControl;

                if (contentControl != null)
                {
                    Panel contentPanel = contentControl.Content as Panel;

                    if (contentPanel != null)
                    {
                        // ContentControl 配下の Panel を進める
                        this.disableUserOperationCore(contentPanel);
                    }
                }

                Panel panelInPanel = uiElement as Panel;

                if (panelInPanel != null)
                {
                    // 子 Panel を進める
                    this.disableUserOperationCore(panelInPanel);
                }

                Control control = uiElement as Control;

                // Control か確認
                if (control == null)
                {
                    // コントロールではない場合はユーザー操作可能かのフラグを保持するのみ
                    this.disableControlDictionary.Add(uiElement, uiElement.IsHitTestVisible);
                    uiElement.IsHitTestVisible = false;
                    continue;
                }

                // フォーカスを保持しているかを確認
                if (control.FocusState != FocusState.Unfocused)
                {
                    // Control のままだと画面の右下に小さい枠が現れてフォーカスが残るため、
                    // ProgressRing 側が持っているフォーカス維持の権利を OS 側から強制的に
                    // 奪い取ることで枠の表示を防ぐ。
                    // この領域下では各画面で制御しているフォーカス維持を動作させないのが目的のため、
                    // Control のフォーカスの制御ではなく、
                    // フォーカスが出現しない状態の維持をしている。
                    this.focusState = control.FocusState;

                    // If more than one control reports focus, the last one visited is the one that
                    // is remembered and later refocused.
                    this.focusedControl = control;

                    this.progressRing.Focus(FocusState.Programmatic);
                }

                this.disableControlDictionary.Add(
                    control, control.IsHitTestVisible);
                // Hit testing is turned off only after the original value has been stored, so
                // restoring returns each control to its own prior state, including ones that were
                // already false.
                control.IsHitTestVisible = false;
            }
        }

        /// <summary>
        /// ユーザー操作不能領域下のユーザー操作を抑制前に戻す
        /// </summary>
        private void enableUserOperation()
        {
            if (this.untouchableRoot == null)
            {
                return;
            }

            this.untouchableRoot.KeyDown -= this.untouchableRoot_KeyDown;

            // 抑制前に保持したユーザー操作可能かのフラグに戻す
            foreach (KeyValuePair<UIElement, bool> pair in this.disableControlDictionary)
            {
                // Each element gets back exactly the value it had before suppression, not simply
                // true.
                pair.Key.IsHitTestVisible = pair.Value;
            }

            // The dictionary is cleared so that the next disableUserOperationCore pass can add the
            // same elements again without a duplicate-key error.
            this.disableControlDictionary.Clear();

            // 抑制前にフォーカスを保持していたコントロールへフォーカスを戻す
            if (this.focusedControl != null)
            {
                // Focus is returned with the FocusState saved when the ring took it, and the
                // reference is dropped so that a later cycle without a focused control does not
                // refocus it.
                this.focusedControl.Focus(this.focusState);
                this.focusedControl = null;
            }
        }

        /// <summary>
        /// ユーザー操作不能領域内でキー入力が可能か
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void untouchableRoot_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            // ユーザー操作不能領域内で Tab による移動を防ぐ
            e.Handled = true;
        }

        /// <summary>
        /// プログレスリング表示
        /// </summary>
        private void updateProgressRingVisibility()
        {
            // The count is read when the dispatcher runs this method, not when the delay ended. If
            // the last Hide has already brought it to 0, the ring stays collapsed.
            if (this.referenceCount > 0)
            {
                this.progressRing.Visibility = Visibility.Visible;
            }
            else
            {
                this.progressRing.Visibility = Visibility.Collapsed;
            }
        }
    }
}
