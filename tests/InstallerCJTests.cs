/*
 * Exercises InstallerCJ against the real current-user registry and checks the Internet Explorer
 * context-menu key it writes. Every test goes through Install, which clears that key first, so no
 * result depends on an earlier run.
 */
using System.Collections;
using System.Configuration.Install;
using Microsoft.Win32;
using Xunit;

namespace CJLibrary.Tests
{
    public class InstallerCJTests
    {
        private const string MenuKey = "Software\\Microsoft\\Internet Explorer\\MenuExt\\采集数据";

        //像安装程序一样运行InstallerCJ，运行前删除菜单项
        private static void Install(string targetDir)
        {
            // Passing false makes the delete a no-op when the key is absent, as on a first run.
            Registry.CurrentUser.DeleteSubKeyTree(MenuKey, false);
            InstallerCJ installer = new InstallerCJ();
            installer.Context = new InstallContext();
            if (targetDir != null)
            {
                installer.Context.Parameters["targetdir"] = targetDir;
            }
            installer.Install(new Hashtable());
        }

        [Fact]
        public void InstallAddsMenuEntryForTargetDir()
        {
            // The doubled trailing separator must still yield a single one before j.html.
            Install("C:\\App\\\\");
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(MenuKey))
            {
                Assert.NotNull(key);
                Assert.Equal("C:\\App\\j.html", key.GetValue(""));
                Assert.Equal(243, key.GetValue("Contexts"));
            }
        }

        [Fact]
        public void InstallWithoutTargetDirFailsWithoutMenuEntry()
        {
            // Without targetdir the installer must fail with InstallException and leave no key.
            Assert.Throws<InstallException>(() => Install(null));
            Assert.Null(Registry.CurrentUser.OpenSubKey(MenuKey));
        }

        [Fact]
        public void InstallWritesNoMenuEntryWhenKeyStandsUnderSoftware()
        {
            // A pre-existing Software key of this name must stop the menu entry being written.
            Registry.CurrentUser.CreateSubKey("Software\\采集数据").Close();
            try
            {
                Install("C:\\App\\\\");
                Assert.Null(Registry.CurrentUser.OpenSubKey(MenuKey));
            }
            finally
            {
                // Cleanup sits in finally so the planted key never outlives a failed assertion.
                Registry.CurrentUser.DeleteSubKeyTree("Software\\采集数据", false);
            }
        }
    }
}
