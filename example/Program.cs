/*
 * Runs InstallerCJ without a setup package, calling Install with an empty state dictionary.
 */
using System.Collections;
using System.Configuration.Install;

namespace CJLibrary.Example
{
    //代替安装程序：像安装程序一样把targetdir交给InstallerCJ并执行安装
    public class Program
    {
        public static void Main(string[] args)
        {
            InstallerCJ installer = new InstallerCJ();
            installer.Context = new InstallContext();
            // With no command-line argument, args[0] throws IndexOutOfRangeException.
            installer.Context.Parameters["targetdir"] = args[0];
            installer.Install(new Hashtable());
        }
    }
}
