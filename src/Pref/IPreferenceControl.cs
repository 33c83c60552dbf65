/*
 * Lets a preference control refresh its interface from given printing parameter information.
 */
namespace Selnevel.IJ.IJPU.Pref
{
    internal interface IPreferenceControl
    {
        void UpdateInterface(IPrintingParameterInformation information);
    }
}
