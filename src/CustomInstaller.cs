using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;

namespace InstallerActions
{
    [RunInstaller(true)]
    public partial class CustomInstaller : Installer
    {
        #region constructors
        public CustomInstaller()
        {
            InitializeComponent();
        }
        #endregion

        #region public methods
        public override void Install(IDictionary stateSaver)
        {
            // Close running copies before base.Install so their files are not in use.
            KillProcess("iubi");
            base.Install(stateSaver);
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            // Start the program only after everything is installed.
            try
            {
                // A missing targetdir makes Path.Combine throw. The empty catch swallows it, so
                // setup still finishes without launching.
                var targetDir = Context.Parameters["targetdir"];
                var exePath = Path.Combine(targetDir, "iubi.exe");
                if (File.Exists(exePath))
                {
                    Process.Start(new ProcessStartInfo(exePath)
                    {
                        UseShellExecute = true,
                        WorkingDirectory = targetDir
                    });
                }
            }
            catch { }
        }

        public override void Uninstall(IDictionary savedState)
        {
            KillProcess("iubi");
            base.Uninstall(savedState);
        }

        private void KillProcess(string name)
        {
            try
            {
                foreach (var process in Process.GetProcessesByName(name))
                {
                    // A copy that cannot be killed must not stop the others.
                    try
                    {
                        process.Kill();
                        // Kill only requests termination, so wait up to 3000 ms per process for it to
                        // release its files. A copy still running after that is left alone.
                        process.WaitForExit(3000);
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region protected methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
