/*
 * Shows one printer's status page: it looks up the printer named by the navigation parameter, then
 * draws and keeps current its status message, print jobs, first ink tank and battery. Navigation
 * must supply the parameters before Loaded starts the printer search. The search's completion
 * event wires the buttons, draws ink, runs findingStatusHandler to start job watching, and starts
 * a PrinterStatusNotifier whose ticks redraw ink, message and battery. Ink and battery are redrawn
 * only when comparePrinters or compareBattery finds a change against the snapshot in
 * lastInkTankInfo or lastBatteryInfo. Control updates are queued on the page's dispatcher, and
 * Unloaded closes the job controller and shuts the notifier down.
 */
using Selnevel.IJ.IJPU;
using Selnevel.IJ.IJPU.CommonControl;
using Selnevel.IJ.IJPU.DB;
using Selnevel.IJ.IJPU.V2;
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;

namespace Selnevel.IJ.IJPU.Notify.Notification
{
	public sealed partial class NotificationPage : Page
	{
		public PropertySet DefaultViewModel { get { return this.defaultViewModel; } }
		/// <summary>
		/// Resource keys resolved through App.Resources; this status key is shown until the first
		/// drawn status tick replaces it.
		/// </summary>
		private string gettingPrinterStatus = "IDS_NTF_COLLECTINGSTATUS";
		private string webManualButtonCaption = "IDS_COM_WEBMANUAL";
		private string EIDButtonCaption = "IDS_COM_EID";
		private string inkHelpButtonCaption = "IDS_EXP_INKHELP";
		/// <summary>
		/// Relative image paths assigned to JobData.JobIcon in drawJobList; the processing state
		/// has no icon of its own and reuses jobPrinting.
		/// </summary>
		private string jobDeleting = "../Images/job_deleting.png";
		private string jobError = "../Images/job_error.png";
		private string jobPaused = "../Images/job_paused.png";
		private string jobPrinting = "../Images/job_printing.png";
		private string jobQueuing = "../Images/job_queuing.png";
		private string jobSpooling = "../Images/job_spooling.png";
		private string InkErrIconOut = "../Images/error_red.png";
		private string InkErrIconLow = "../Images/error_yellow.png";
		private string InkErrIconUnknown = "../Images/error_white.png";

		/// <summary>
		/// Passed to PrinterStatusNotifier.Startup as the tick interval.
		/// </summary>
		private int timerInterval = 4000;
		/// <summary>
		/// Number of extra empty-message ticks statusUpdated swallows: with 3, four empty ticks in
		/// a row are skipped and the fifth is shown.
		/// </summary>
		private int maximumRetryCount = 3;

		private PropertySet defaultViewModel = new PropertySet();
		/// <summary>
		/// Set by dispMessage and opened by messageManualButton_Click; reset to empty whenever the
		/// manual button is hidden.
		/// </summary>
		private string webManualButtonUrl = "";

		/// <summary>
		/// Resource keys for the job status text, chosen in drawJobList.
		/// </summary>
		private string jobStatusMessageIdPaused = "IDS_NTF_JOBSTATUS_PAUSED";
		private string jobStatusMessageIdError = "IDS_NTF_JOBSTATUS_ERROR";
		private string jobStatusMessageIdDeleting = "IDS_NTF_JOBSTATUS_DELETING";
		private string jobStatusMessageIdSpooling = "IDS_NTF_JOBSTATUS_SPOOLING";
		private string jobStatusMessageIdPrinting = "IDS_NTF_JOBSTATUS_PRINTING";
		private string jobStatusMessageIdQueuing = "IDS_NTF_JOBSTATUS_QUEUING";
		private string jobStatusMessageIdProcessing = "IDS_NTF_JOBSTATUS_PROCESSING";

		/// <summary>
		/// Consecutive ticks with an empty MessageID; reset to zero by any tick that gets drawn.
		/// </summary>
		private int currentRetryCount;
		private bool onboardBattery;
		private PrinterStatusNotifier timer;
		private PrinterStatusParameters initializeParameter;
		private IJPrinterFactory factory;
		private IIJPrinter targetPrinter;
		private PrintJobController controller;
		/// <summary>
		/// Last ink snapshot, used by comparePrinters to detect changes and passed to the ink help
		/// and EID URL builders; null when there is no printer or no tank data.
		/// </summary>
		private InkTank[] lastInkTankInfo;
		/// <summary>
		/// Last battery reading, compared by compareBattery; null until a printer has been read.
		/// </summary>
		private BatteryInformation lastBatteryInfo;
		private bool disposing;
		private bool isNonDisplayInkInfo;
		private bool backRequired;
		/// <summary>
		/// Run on the dispatcher once the printer search finishes, so job watching starts only
		/// after targetPrinter is known.
		/// </summary>
		private Action findingStatusHandler;

		public NotificationPage()
			: base()
		{
			// pageRoot_Loaded reads initializeParameter, so the navigation that sets it must
			// arrive before Loaded.
			App.Navigator.Navigated += this.Navigator_Navigated;
			this.InitializeComponent();

			// プリンターが見つかったら、そのプリンターの印刷ジョブを表示する
			this.findingStatusHandler = this.initializeJobList;
		}

		/// <summary>
		/// Invoked when this page is about to be displayed in a Frame.
		/// </summary>
		/// <param name="e">Event data that describes how this page was reached.  The Parameter
		/// property is typically used to configure the page.
		/// </param>
		private void Navigator_Navigated(object sender, NavigationEventArgs e)
		{
			// Unsubscribed at once so later navigations to other pages do not overwrite this
			// page's parameters.
			App.Navigator.Navigated -= this.Navigator_Navigated;

			// A missing or wrongly typed parameter falls back to PrinterStatusParameters.Empty, so
			// later reads of ModelName, PrinterIconName and FromToast have an object to read.
			this.initializeParameter = e.Parameter as PrinterStatusParameters;
			if (this.initializeParameter == null)
			{
				this.initializeParameter = PrinterStatusParameters.Empty;
			}

			string modelName = this.initializeParameter.ModelName;

			// For these models the ink grid stays collapsed, and ink drawing and the ink buttons
			// are skipped elsewhere.
			this.isNonDisplayInkInfo = DeviceInformationFromDB.IsNonDisplayInkInfo(modelName);
			if (this.isNonDisplayInkInfo)
			{
				this.inkGrid.Visibility = Visibility.Collapsed;
			}
		}

		#region NavigationHelper registration

		private void pageRoot_Loaded(object sender, RoutedEventArgs e)
		{
			this.backRequired = false;

			// Removed again in pageRoot_Unloaded.
			Window.Current.SizeChanged += new WindowSizeChangedEventHandler(this.Current_SizeChanged);

			// Strings come first, then layoutChange picks a visual state for the current window
			// size.
			this.initializeStrings();
			this.initialize();
			this.layoutChange();

			// The found printers arrive through IJPrinterFindingCompleted; the Completed handler
			// below only waits for the async operation and closes it.
			this.factory = new IJPrinterFactory();
			this.factory.IJPrinterFindingCompleted += this.factory_IJPrinterFindingCompleted;

			var operation = factory.FindPrinterFromIconName(this.initializeParameter.PrinterIconName);
			operation.Completed += (IAsyncOperation<IIJPrinter> a, AsyncStatus b) =>
			{
				operation.WaitChangingStatus();
				operation.Close();
			};
		}

		private async void factory_IJPrinterFindingCompleted(object sender, object args)
		{
			// Only the first match is used; no match or a non-array argument leaves targetPrinter
			// null, and each later step handles that case.
			IIJPrinter[] found = args as IIJPrinter[];
			IIJPrinter printer = null;
			if (found != null && found.Length > 0)
			{
				printer = found[0];
			}

			this.targetPrinter = printer;

			// Buttons are set up first, and each dispatcher action is awaited before the next step
			// starts.
			var action1 = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				this.initializeButtons();
			});
			await action1;
			action1.WaitChangingStatus();
			action1.Close();

			// drawInkLevel and drawBatteryLevel are async void, so their UI work is queued rather
			// than awaited.
			if (!this.isNonDisplayInkInfo)
			{
				this.drawInkLevel(this.targetPrinter);
			}

			var action2 = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				if (findingStatusHandler != null)
				{
					findingStatusHandler();
				}
			});
			await action2;
			action2.WaitChangingStatus();
			action2.Close();

			// The notifier is started with the finder's current icon name, not
			// initializeParameter's; its ticks drive statusUpdated from here on.
			await this.setStatusTimer(true, IJPrinterFinder.Instance.PrinterIconName);

			// With no printer and no earlier reading, compareBattery returns false and the battery
			// control keeps its initial state.
			this.drawBatteryLevel(targetPrinter);
		}

		private void initializeJobList()
		{
			// Jobs are watched only for a printer that was found; the list is drawn once here and
			// again on each job event.
			if (this.targetPrinter == null)
			{
				return;
			}

			this.controller = new PrintJobController(this.targetPrinter);
			this.controller.JobEventOccurred += this.controller_JobEventOccurred;
			this.drawJobList();
		}

		private IIJPrinter getPrinter()
		{
			return this.targetPrinter;
		}

		private void switchWithoutColorReproductionTextBlock(string inkColorName)
		{
			// An ink the bar cannot show in its colour is named in text instead.
			if (InkbarControl.CanReproduceColor(inkColorName))
			{
				this.inkStatusTextBlock.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.inkStatusTextBlock.Text = inkColorName;
				this.inkStatusTextBlock.Visibility = Visibility.Visible;
			}
		}

		private void backButton_Click(object sender, RoutedEventArgs e)
		{
			// Back to the menu with this printer; opened from a toast, the menu asks whether to
			// change the selected printer.
			App.Navigator.NavigateToEntranceMenuPage(this.targetPrinter, this.initializeParameter.FromToast);
		}

		private void controller_JobEventOccurred(object sender, object e)
		{
			this.drawJobList();
		}

		/// <summary>
		/// Rebuilds the whole list on each call, both from initializeJobList and from every job
		/// event.
		/// </summary>
		private async void drawJobList()
		{
			var action = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				// Cleared first so that jobs that have left the queue disappear.
				this.jobPanel.Children.Clear();
				PrintJobInfo[] jobs = this.controller.GetPrintJobs();
				if (jobs == null || jobs.Length == 0)
				{
					this.jobPanel.Visibility = Visibility.Collapsed;
					this.jobNoItemsTextBlock.Visibility = Visibility.Visible;
					return;
				}

				this.jobPanel.Visibility = Visibility.Visible;
				this.jobNoItemsTextBlock.Visibility = Visibility.Collapsed;
				for (int i = 0; i < jobs.Length; i++)
				{
					var jobData = new JobData();
					jobData.JobTitle = jobs[i].Name;
					jobData.JobPage = jobs[i].TotalPages + " " + App.Resources.GetString("IDS_NTF_UNIT_PAGE");
					// Flags are checked in a fixed priority, and the first match wins:
					// Printing|Paused shows as paused, Deleting|Error as deleting.
					if ((jobs[i].Status & PrintJobStatus2.Deleting) == PrintJobStatus2.Deleting)
					{
						jobData.JobIcon = this.jobDeleting;
						jobData.JobStatus = App.Resources.GetString(this.jobStatusMessageIdDeleting);
					}
					else if ((jobs[i].Status & PrintJobStatus2.Error) == PrintJobStatus2.Error
						|| (jobs[i].Status & PrintJobStatus2.PaperOut) == PrintJobStatus2.PaperOut
						|| (jobs[i].Status & PrintJobStatus2.UserIntervention) == PrintJobStatus2.UserIntervention
						|| (jobs[i].Status & PrintJobStatus2.DeviceStatusError) == PrintJobStatus2.DeviceStatusError)
					{
						jobData.JobIcon = this.jobError;
						jobData.JobStatus = App.Resources.GetString(this.jobStatusMessageIdError);
					}
					else if ((jobs[i].Status & PrintJobStatus2.Paused) == PrintJobStatus2.Paused)
					{
						jobData.JobIcon = this.jobPaused;
						jobData.JobStatus = App.Resources.GetString(this.jobStatusMessageIdPaused);
					}
					else if ((jobs[i].Status & PrintJobStatus2.Printing) == PrintJobStatus2.Printing)
					{
						jobData.JobIcon = this.jobPrinting;
						jobData.JobStatus = App.Resources.GetString(this.jobStatusMessageIdPrinting);
					}
					else if ((jobs[i].Status & PrintJobStatus2.Restarted) == PrintJobStatus2.Restarted
						|| (jobs[i].Status & PrintJobStatus2.DeviceStatusInformation) == PrintJobStatus2.DeviceStatusInformation)
					{
						// Restarted or DeviceStatusInformation reuse the printing icon with the
						// processing text.
						jobData.JobIcon = this.jobPrinting;
						jobData.JobStatus = App.Resources.GetString(this.jobStatusMessageIdProcessing);
					}
					else if ((jobs[i].Status & PrintJobStatus2.Queued) == PrintJobStatus2.Queued
						|| jobs[i].Status == PrintJobStatus2.Blocked)
					{
						// Queued is tested as a flag, but Blocked only by equality, so Blocked
						// matches here only when no other flag is set.
						jobData.JobIcon = this.jobQueuing;
						jobData.JobStatus = App.Resources.GetString(this.jobStatusMessageIdQueuing);
					}
					else if ((jobs[i].Status & PrintJobStatus2.Spooling) == PrintJobStatus2.Spooling)
					{
						jobData.JobIcon = this.jobSpooling;
						jobData.JobStatus = App.Resources.GetString(this.jobStatusMessageIdSpooling);
					}
					else
					{
						// A status matching none of the branches gets the error icon with empty
						// text.
						jobData.JobIcon = this.jobError;
						jobData.JobStatus = "";
					}

					// Each row carries the job ID so that jobCancelButton_Click can find the job
					// again.
					var jobControl = new JobControl(jobs[i].ID);
					jobControl.DataContext = jobData;
					jobControl.Canceled += this.jobCancelButton_Click;
					this.jobPanel.Children.Add(jobControl);
				}
			});
			await action;
			action.WaitChangingStatus();
			action.Close();
		}

		void jobCancelButton_Click(object sender, JobCanceledEventArgs e)
		{
			// Jobs are fetched again at cancel time; if the job has already gone, or no job is
			// left, nothing is cancelled.
			PrintJobInfo[] jobs = this.controller.GetPrintJobs();
			if (jobs == null)
			{
				return;
			}

			foreach (PrintJobInfo job in jobs)
			{
				if (job.ID == e.JobID)
				{
					this.controller.CancelJob(job);
					break;
				}
			}
		}

		private async void drawInkLevel(IIJPrinter printer)
		{
			// Skips the redraw unless the tank data differs from lastInkTankInfo; comparePrinters
			// stores the new snapshot when it does.
			if (!this.comparePrinters(printer))
			{
				return;
			}

			var action = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				InkTank[] tanks;
				if (printer != null)
				{
					string errorMessage = "";
					if (printer.InkOrderInformationID != "")
					{
						errorMessage = App.Resources.GetString(printer.InkOrderInformationID);
					}
					// Tanks are fetched again here, and this result replaces the snapshot
					// comparePrinters stored.
					tanks = printer.GetInkTankInformations(errorMessage);
				}
				else
				{
					tanks = null;
				}
				this.lastInkTankInfo = tanks;

				this.inkStatusTextBlock.Text = string.Empty;

				// Only the first tank is drawn.
				if (tanks != null && tanks.Length > 0)
				{
					this.inkBar.Visibility = Visibility.Visible;
					// A negative Remain draws an empty bar with no manual link.
					if (tanks[0].Remain >= 0)
					{
						this.inkBar.BarRate = tanks[0].Remain;
						this.inkBar.IsManualNeeded = false;
						// The manual link needs status High, Medium or Low, and either a remain of
						// exactly 100 or, on non-V1 printers, any remain from 0 to 99. Medium at
						// 60 shows it on V2 but not on V1; Medium at 100 shows it on both.
						if (((printer.IJPUVersion != IJPUVersion.V1 && 0 <= tanks[0].Remain && tanks[0].Remain < 100)
							|| tanks[0].Remain == 100)
							&& (tanks[0].InkRemainStatus == InkRemainStatus.High ||
								tanks[0].InkRemainStatus == InkRemainStatus.Medium ||
								tanks[0].InkRemainStatus == InkRemainStatus.Low))
						{
							this.inkBar.IsManualNeeded = true;
						}
					}
					else
					{
						this.inkBar.BarRate = 0;
						this.inkBar.IsManualNeeded = false;
					}
					this.inkBar.InkColor = tanks[0].InkColor;
					this.inkBar.IJPrinter = printer;
					string messageId = "";
					// The printer's ink order message takes precedence over the tank's own message
					// ID; a key that stays empty leaves MessageId empty.
					if (printer.InkOrderInformationID != "")
					{
						messageId = printer.InkOrderInformationID;
					}
					else
					{
						messageId = tanks[0].InkMessageID;
					}
					this.inkBar.MessageId = "";
					if (!string.IsNullOrEmpty(messageId))
					{
						this.inkBar.MessageId = App.Resources.GetString(messageId);
					}
					this.switchWithoutColorReproductionTextBlock(tanks[0].InkColor.ViewShortName);
					this.inkBar.InkStatus = tanks[0].InkStatus;
				}
				else
				{
					this.inkBar.Visibility = Visibility.Collapsed;
				}
			});
			await action;
			action.WaitChangingStatus();
			action.Close();
		}

		/// <summary>
		/// Forwards the key to the ink bar's own handler.
		/// </summary>
		private void inkBar_KeyUp(object sender, KeyRoutedEventArgs e)
		{
			(sender as InkbarControl).InkBarRootGrid_KeyUp(sender, e);
		}

		private async void inkBarManualButtonClick(object sender, ManualButtonEventArgs e)
		{
			// Opens the manual URL carried by the ink bar's event.
			var operation = ApplicationLauncher.LaunchWebBrowser(new Uri(e.ManualUrl));
			await operation;
			operation.WaitChangingStatus();
			operation.Close();
		}

		/// <summary>
		/// Returns whether the ink view must be redrawn, and stores the new snapshot when it must.
		/// A null printer reports a change only when there was a snapshot to clear.
		/// </summary>
		private bool comparePrinters(IIJPrinter ijPrinter)
		{
			if (ijPrinter == null && this.lastInkTankInfo != null)
			{
				this.lastInkTankInfo = null;
				return true;
			}
			else if (ijPrinter == null && this.lastInkTankInfo == null)
			{
				return false;
			}

			string errorMessage = "";
			if (ijPrinter.InkOrderInformationID != "")
			{
				errorMessage = App.Resources.GetString(ijPrinter.InkOrderInformationID);
			}
			var currentTanks = ijPrinter.GetInkTankInformations(errorMessage);
			var lastTanks = this.lastInkTankInfo;

			// When either side is null, only a reference difference counts, so two nulls return
			// false.
			if (currentTanks == null || this.lastInkTankInfo == null)
			{
				if (currentTanks != this.lastInkTankInfo)
				{
					this.lastInkTankInfo = currentTanks;
					return true;
				}
				return false;
			}

			bool changed = false;
			// Tanks are compared by position on Remain, short colour name, remain status and
			// message ID. InkStatus is not compared, so a change there alone does not redraw. A
			// different tank count always counts as a change.
			if (lastTanks.Length == currentTanks.Length)
			{
				for (int i = 0; i < lastTanks.Length; i++)
				{
					if (lastTanks[i].Remain != currentTanks[i].Remain ||
						string.CompareOrdinal(lastTanks[i].InkColor.ViewShortName, currentTanks[i].InkColor.ViewShortName) != 0 ||
						lastTanks[i].InkRemainStatus != currentTanks[i].InkRemainStatus ||
						string.CompareOrdinal(lastTanks[i].InkMessageID, currentTanks[i].InkMessageID) != 0)
					{
						changed = true;
						break;
					}
				}
			}
			else
			{
				changed = true;
			}

			if (changed)
			{
				this.lastInkTankInfo = currentTanks;
				return true;
			}

			return false;
		}

		private void initializeStrings()
		{
			// The page title shows the icon name the page was opened for.
			this.pageTitle.Text = this.initializeParameter.PrinterIconName;
			this.messageTextBlock.Text = App.Resources.GetString(this.gettingPrinterStatus);

			// Shows Major.Minor.Build; the revision part of the package version is left out.
			var version = Package.Current.Id.Version;
			this.versionFlyoutText.Text = string.Format(App.Resources.GetString("IDS_COM_VERSION"), version.Major + "." + version.Minor + "." + version.Build);
			// Appended to whatever text the control already holds.
			this.copyrightText.Text += App.Resources.GetString("IDS_COM_COPYRIGHT");
			this.versionButton.Text = App.Resources.GetString("IDS_EXP_VER");

			this.messageTitleTextBlock.Text = App.Resources.GetString("IDS_NTF_PRINTERSTATUS");
			this.jobTitleTextBlock.Text = App.Resources.GetString("IDS_NTF_JOB_TITLE");
			this.inkTitleTextBlock.Text = App.Resources.GetString("IDS_NTF_ESTIMATEDLEVEL");
			this.batteryTitleTextBlock.Text = App.Resources.GetString("IDS_NTF_BATTERY_TITLE");
			this.jobNoItemsTextBlock.Text = App.Resources.GetString("IDS_NTF_JOBSTATUS_NOJOB");
		}

		private void initialize()
		{
		}

		private async void initializeButtons()
		{
			var action = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				// With no printer found, the buttons stay hidden and unwired.
				if (this.targetPrinter == null)
				{
					return;
				}

				// The web manual button belongs to the status message, so it is set up whether or
				// not the model shows its ink.
				if (targetPrinter.IJPUVersion == IJPUVersion.V2)
				{
					//
					// V2: show Web manual button
					//
					this.messageManualButton.Content = App.Resources.GetString(this.webManualButtonCaption);
					// Only wired here; dispMessage decides its visibility whenever a status needs
					// the manual.
					this.messageManualButton.Click += this.messageManualButton_Click;
				}

				if (!this.isNonDisplayInkInfo)
				{
					// The EID button appears only for V2 printers whose EidUrlChanged is not None.
					if (targetPrinter.IJPUVersion == IJPUVersion.V2 && targetPrinter.EidUrlChanged != UrlIdStatus.None)
					{
						//
						// V2: with EID, show EID button
						//
						this.EIDButton.Content = App.Resources.GetString(this.EIDButtonCaption);
						this.EIDButton.Visibility = Visibility.Visible;
						this.EIDButton.Click += EIDButton_Click;
					}
					else
					{
						this.EIDButton.Visibility = Visibility.Collapsed;
					}

					this.messageManualButton.Visibility = Visibility.Collapsed;

					this.inkHelpButton.Content = App.Resources.GetString(this.inkHelpButtonCaption);
					this.inkHelpButton.Visibility = Visibility.Visible;
					this.inkHelpButton.Click += inkHelpButton_Click;

					if (this.EIDButton.Visibility != Visibility.Collapsed || this.inkHelpButton.Visibility != Visibility.Collapsed)
					{
						// Both handlers end in the same orientation check in inkPanel_SizeChanged.
						this.inkPanel.SizeChanged += this.inkPanel_SizeChanged;
						this.EIDButton.SizeChanged += this.EIDButton_SizeChanged;
					}
				}
			});
			await action;
			action.WaitChangingStatus();
			action.Close();
		}

		void EIDButton_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Forwards to inkPanel_SizeChanged so both share one layout path.
			this.inkPanel_SizeChanged(sender, e);
		}

		void inkPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Stacks the buttons when they don't fit side by side: a grid of 300 against 180 + 150
			// + 10 = 340 switches to vertical.
			double inkTitleTextBlockWidth = this.inkGrid.ActualWidth;
			double inkButtonsPanelWidth = this.inkHelpButton.ActualWidth + this.EIDButton.ActualWidth + this.EIDButton.Margin.Left;

			if (inkTitleTextBlockWidth < inkButtonsPanelWidth)
			{
				this.inkButtonsPanel.Orientation = Orientation.Vertical;
			}
			else
			{
				this.inkButtonsPanel.Orientation = Orientation.Horizontal;
			}
		}

		private async void inkHelpButton_Click(object sender, RoutedEventArgs e)
		{
			// Any failure, such as no printer found or a URL that is not a valid Uri, is swallowed
			// and the click does nothing.
			try
			{
				string inkHelpUrl;
				IIJPrinter ijPrinter = this.getPrinter();
				// Non-V1 printers build the URL from model, region and the last ink snapshot; V1
				// uses the model code alone.
				if (ijPrinter.IJPUVersion != IJPUVersion.V1)
				{
					inkHelpUrl = RedirectHelperV2.GetInkHelpPageUrl(ijPrinter.ModelName, ijPrinter.PrinterRegion, lastInkTankInfo);
				}
				else
				{
					inkHelpUrl = RedirectHelper.GetInkHelpPageUrl(ijPrinter.ModelCode);
				}

				var operation = ApplicationLauncher.LaunchWebBrowser(new Uri(inkHelpUrl));
				await operation;
				operation.WaitChangingStatus();
				operation.Close();
			}
			catch
			{
			}
		}

		private async void EIDButton_Click(object sender, RoutedEventArgs e)
		{
			var eidInformationID = this.targetPrinter.InkOrderInformationID;
			// The EID page opens only when both regions are set and the model name is non-empty;
			// otherwise the click does nothing.
			if (this.targetPrinter.PrinterRegion != null &&
				this.targetPrinter.PrintHeadRegion != null &&
				string.CompareOrdinal(this.targetPrinter.ModelName, "") != 0)
			{
				string eidUrl = RedirectHelperV2.GetEIDPageUrlDetail(targetPrinter.PrinterRegion, targetPrinter.ModelName, lastInkTankInfo, targetPrinter.PrintHeadRegion);
				var operation = ApplicationLauncher.LaunchWebBrowser(new Uri(eidUrl));
				await operation;
				operation.Close();
			}
		}

		private async void dispMessage(StatusInformation status, IIJPrinter printer)
		{
			var action = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				this.messageTextBlock.Text = string.Empty;
				// With a shown error code, the text is the error-number caption plus the code, a
				// blank line, then the message.
				if (status.MessageID != "")
				{
					if (status.IsErrorCodeShow)
					{
						this.messageTextBlock.Text += App.Resources.GetString("IDS_NTF_ERROR_NO") + status.ErrorCode;
						this.messageTextBlock.Text += Environment.NewLine + Environment.NewLine;
					}
					// A key with no resource text is shown as "(ID)" followed by the raw key, so
					// the status is not left blank.
					if (string.Compare(App.Resources.GetString(status.MessageID), string.Empty) == 0)
					{
						this.messageTextBlock.Text += "(ID)" + status.MessageID;
					}
					else
					{
						this.messageTextBlock.Text += App.Resources.GetString(status.MessageID);
					}
				}
				else
				{
					// An empty MessageID means communication failed; statusUpdated lets this
					// through only after its retries run out.
					this.messageTextBlock.Text = App.Resources.GetString("IDS_NTF_COMMUNICATIONERROR");
				}

				// The link is built from the tick's printer and the status error code, and only
				// for V2 targets.
				if (status.IsManualNeeded && this.targetPrinter != null && this.targetPrinter.IJPUVersion == IJPUVersion.V2)
				{
					this.webManualButtonUrl = RedirectHelperV2.GetErrorPageUrl(printer.ModelName, printer.PrinterRegion, status.ErrorCode);
					this.messageManualButton.Visibility = Visibility.Visible;
				}
				else
				{
					this.webManualButtonUrl = "";
					this.messageManualButton.Visibility = Visibility.Collapsed;
				}
			});
			await action;
			action.WaitChangingStatus();
			action.Close();
		}

		public async Task setStatusTimer(bool isInitialize, string printerIconName)
		{
			// Replaces the notifier: a new one starts, or none when isInitialize is false, before
			// the old one is shut down and awaited.
			var oldTimer = timer;
			if (isInitialize)
			{
				timer = new PrinterStatusNotifier();
				timer.NotificationTimeElapsed += this.statusUpdated;
				timer.Startup(this.timerInterval, printerIconName);
			}
			else
			{
				timer = null;
			}

			if (oldTimer != null)
			{
				// The handler is removed first so the old notifier's ticks stop reaching
				// statusUpdated while it shuts down.
				oldTimer.RemoveEventHandler();
				var action = oldTimer.Shutdown();
				await action;
				action.WaitChangingStatus();
				action.Close();
			}
		}

		/// <summary>
		/// Returns whether the battery view must be redrawn, storing the new reading when it must;
		/// a null printer reports a change only when a reading is cleared.
		/// </summary>
		private bool compareBattery(IIJPrinter ijPrinter)
		{
			if (ijPrinter == null && this.lastBatteryInfo != null)
			{
				this.lastBatteryInfo = null;
				return true;
			}
			else if (ijPrinter == null && this.lastBatteryInfo == null)
			{
				return false;
			}

			BatteryInformation batteryStatus = ijPrinter.GetBatteryInformation();

			// The first reading after none always counts as a change.
			if (ijPrinter != null && this.lastBatteryInfo == null)
			{
				this.lastBatteryInfo = batteryStatus;
				return true;
			}

			// Two NotUse readings never count as a change, even when BatteryLevel differs.
			if (batteryStatus.BatteryState == BatteryState.NotUse &&
				this.lastBatteryInfo.BatteryState == BatteryState.NotUse)
			{
				this.lastBatteryInfo = batteryStatus;
				return false;
			}

			if (batteryStatus.BatteryState != this.lastBatteryInfo.BatteryState)
			{
				this.lastBatteryInfo = batteryStatus;
				return true;
			}

			if (batteryStatus.BatteryLevel != this.lastBatteryInfo.BatteryLevel)
			{
				this.lastBatteryInfo = batteryStatus;
				return true;
			}

			// An unchanged reading returns false and keeps the older stored reading.
			return false;
		}

		private async void drawBatteryLevel(IIJPrinter ijPrinter)
		{
			if (!this.compareBattery(ijPrinter))
			{
				return;
			}

			var action = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
			{
				// Read again here and stored, replacing what compareBattery kept; the control
				// shows only while a printer is present.
				var batteryInfo = ijPrinter == null ? null : ijPrinter.GetBatteryInformation();
				this.lastBatteryInfo = batteryInfo;
				this.batteryLevel.BatteryInfo = batteryInfo;

				if (ijPrinter != null)
				{
					this.batteryLevel.Visibility = Visibility.Visible;
				}
				else
				{
					this.batteryLevel.Visibility = Visibility.Collapsed;
				}
			});
			await action;
			action.WaitChangingStatus();
			action.Close();
		}

		/// <summary>
		/// Forwards the key to the battery control's own handler.
		/// </summary>
		private void batteryLevel_KeyUp(object sender, KeyRoutedEventArgs e)
		{
			(sender as BatteryLevelControl).BatteryLevelRootGrid_KeyUp(sender, e);
		}

		private async void batteryLevel_ManualButtonClick(object sender, BatteryManualButtonEventArgs e)
		{
			// Opens the manual URL carried by the battery control's event.
			var operation = ApplicationLauncher.LaunchWebBrowser(new Uri(e.ManualUrl));
			await operation;
			operation.WaitChangingStatus();
			operation.Close();
		}

		private void statusUpdated(object sender, object e)
		{
			var arg = e as NotificationTimeElapsedEventArgs;

			// Ticks are ignored while disposing is set.
			if (this.disposing)
			{
				return;
			}
			StatusInformation status = arg.Status as StatusInformation;

			// Empty results are swallowed while the counter is at most maximumRetryCount, so brief
			// gaps do not flash a communication error.
			if (string.CompareOrdinal(status.MessageID, "") == 0 &&
				this.currentRetryCount <= this.maximumRetryCount)
			{
				this.currentRetryCount++;
				return;
			}
			else
			{
				this.currentRetryCount = 0;
			}

			// The tick's own printer is drawn, not targetPrinter.
			IIJPrinter ijPrinter = arg.Printer as IIJPrinter;
			if (!this.isNonDisplayInkInfo)
			{
				this.drawInkLevel(ijPrinter);
			}
			this.dispMessage(status, ijPrinter);
			this.drawBatteryLevel(ijPrinter);
		}

		private void Current_SizeChanged(object sender, Windows.UI.Core.WindowSizeChangedEventArgs e)
		{
			this.layoutChange();
		}

		private void layoutChange()
		{
			// 1366x768 gives Landscape, 800x600 MinimumLandscape, 600x900 Snap, and 768x1024 one
			// of the two Portrait states.
			if (Window.Current.Bounds.Width >= Window.Current.Bounds.Height)
			{
				if (Window.Current.Bounds.Width < 1024)
				{
					VisualStateManager.GoToState(this, "MinimumLandscape", true);
				}
				else
				{
					VisualStateManager.GoToState(this, "Landscape", true);
				}
			}
			else
			{
				if (Window.Current.Bounds.Width < 768) //Snap is smaller than 768(Pixel)
				{
					VisualStateManager.GoToState(this, "Snap", true);
				}
				else
				{
					if (this.onboardBattery)
					{
						VisualStateManager.GoToState(this, "Portrait", true);
					}
					else
					{
						VisualStateManager.GoToState(this, "PortraitNoBattery", true);
					}
				}
			}
		}

		private async void pageRoot_Unloaded(object sender, RoutedEventArgs e)
		{
			// A new delegate for the same method on this instance removes the handler added in
			// pageRoot_Loaded.
			Window.Current.SizeChanged -= new WindowSizeChangedEventHandler(this.Current_SizeChanged);

			// Stops the job notification so no job events reach the unloaded page.
			this.controller?.Close();

			// Passing false shuts the notifier down and leaves no replacement.
			var operation = this.setStatusTimer(false, "");
			await operation;
		}

		private void TextBlock_Tapped(object sender, TappedRoutedEventArgs e)
		{
			// Shows the flyout attached in XAML to the tapped element, if it has one.
			FrameworkElement target = sender as FrameworkElement;
			if (target != null)
			{
				FlyoutBase.ShowAttachedFlyout(target);
			}
		}

		private async void messageManualButton_Click(object sender, RoutedEventArgs e)
		{
			// Opens the error page URL that dispMessage stored for the current status.
			var operation = ApplicationLauncher.LaunchWebBrowser(new Uri(this.webManualButtonUrl));
			await operation;
			operation.WaitChangingStatus();
			operation.Close();
		}

		private void versionButton_Clicked(object sender, System.EventArgs e)
		{
			this.versionFlyout.ShowAt(this.versionButton);
		}

		#endregion NavigationHelper registration
	}
}
