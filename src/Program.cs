/*
 * Entry point that starts the XAML application and has its startup callback create the App
 * instance, which sets up logging, resources and navigation.
 */
namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// アプリケーションのエントリ ポイントを提供します。
    /// </summary>
    public static class Program
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        static void Main(string[] args)
        {
            global::Windows.UI.Xaml.Application.Start((p) => new global::Selnevel.IJ.IJPU.App());
        }

    }
}
