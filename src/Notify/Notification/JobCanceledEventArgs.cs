namespace Selnevel.IJ.IJPU.Notify.Notification
{
    /// <summary>
    /// Carries the ID of the job whose cancel button was pressed.
    /// </summary>
    public class JobCanceledEventArgs
    {
        public JobCanceledEventArgs(int jobId)
        {
            this.JobID = jobId;
        }

        public int JobID { get; }
    }
}
