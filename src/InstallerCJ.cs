/*
 * Registers an Internet Explorer context-menu entry for the current user while the package
 * installs. The registry entry is written after the base install step. It is skipped if a subkey
 * with the same name already exists, and any error becomes an InstallException.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.ComponentModel;
using System.Collections;

namespace CJLibrary
{
    [RunInstallerAttribute(true)]//指示安装部署是否必须在安装项目中包含
    public class InstallerCJ : Installer
    {
        /// <summary>
        /// Created in InitializeComponent; Dispose releases it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)//清除正在被使用的任何资源。
        {
            if ((disposing && (components != null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public InstallerCJ()//构造函数
        {
            InitializeComponent();
        }

        private void InitializeComponent()//创建组件容器
        {
            this.components = new System.ComponentModel.Container();
        }

        //创建安装时覆盖>@Installer，它执行自定义安装操作。
        public override void Install(IDictionary stateSaver)
        {
            // If the base install throws, the menu entry is never written.
            base.Install(stateSaver);
            RegistryIeContextMenu();
        }

        private void RegistryIeContextMenu()
        {
            try
            {
                string keyPath = "Software\\Microsoft\\Internet Explorer\\MenuExt\\采集数据";//HKEY_CURRENT_USER下
                // The menu's default value is the install folder plus "j.html", so "C:\\App\\"
                // becomes "C:\App\j.html". If targetdir lacks a trailing separator, the file name
                // is joined straight onto the folder name. If the parameter is missing, the null
                // result throws here.
                string keyvalue = Context.Parameters["targetdir"].Replace("\\\\", "\\") + "j.html";
                if (!IsRegeditExit("采集数据"))//如果项不存在则创建
                {
                    Microsoft.Win32.RegistryKey registry = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyPath);
                    // The empty value name sets the key's default value, which holds the page
                    // path.
                    registry.SetValue("", keyvalue, Microsoft.Win32.RegistryValueKind.String);
                    registry.SetValue("Contexts", 243, Microsoft.Win32.RegistryValueKind.DWord);
                    registry.Flush();
                    registry.Close();
                }
            }
            catch (Exception ex)
            {
                // Wraps the cause so that setup reports the failure with the original exception
                // attached.
                throw new InstallException("添加IE右键菜单失败", ex);
            }
        }

        /// <summary>
        /// 判断注册表项是否存在
        /// </summary>
        /// <param name="name">注册表项的名字</param>
        /// <returns>返回注册表项是否存在，存在返回true，不存在返回false</returns>
        private bool IsRegeditExit(string name)
        {
            bool result = false;
            string[] subkeyNames;
            Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.CurrentUser;
            // Any exception thrown here is caught in RegistryIeContextMenu and rethrown as an
            // InstallException, so the setup fails.
            Microsoft.Win32.RegistryKey softwareKey = myKey.OpenSubKey("SOFTWARE", true);
            subkeyNames = softwareKey.GetSubKeyNames();
            softwareKey.Close();
            // Only the direct children of HKCU\SOFTWARE are checked, and names must match exactly,
            // including case.
            foreach (string keyName in subkeyNames)
            {
                if (keyName == name)
                {
                    result = true;
                    return result;
                }
            }
            return result;
        }
    }
}
