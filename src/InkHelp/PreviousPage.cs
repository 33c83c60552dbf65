/*
 * Lists the pages a user can come from, with Unknown for anything else.
 */
namespace Selnevel.IJ.IJPU.InkHelp
{
    public enum PreviousPage
    {
        StartExperience,
        Notification,
        Unknown
    }
}
