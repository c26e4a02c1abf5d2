using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Threading;
using InstallerActions;
using Xunit;

public class CustomInstallerTests
{
    static string NewDir()
    {
        var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    // As the host does: a Context whose Parameters hold targetdir.
    static CustomInstaller Host(string targetDir)
    {
        var installer = new CustomInstaller { Context = new InstallContext() };
        installer.Context.Parameters["targetdir"] = targetDir;
        return installer;
    }

    // A running copy of iubi: a native executable of that name (a copy of sleep).
    static void AssertCloses(Action<CustomInstaller> job)
    {
        var iubi = Path.Combine(NewDir(), "iubi");
        File.Copy("/bin/sleep", iubi);
        var copy = Process.Start(iubi, "60");
        // Closing the copy must not depend on targetdir.
        job(Host(null));
        // Checked at once, so the job must end the process before returning.
        Assert.True(copy.HasExited);
    }

    [Fact]
    public void InstallClosesRunningCopy() => AssertCloses(installer => installer.Install(new Hashtable()));

    [Fact]
    public void UninstallClosesRunningCopy() => AssertCloses(installer => installer.Uninstall(new Hashtable()));

    [Fact]
    public void CommitStartsIubiInTargetDir()
    {
        var dir = NewDir();
        var exe = Path.Combine(dir, "iubi.exe");
        // The script writes to s and renames it, so started appears only with its full contents
        // and the poll never reads a half-written file.
        File.WriteAllText(exe, "#!/bin/sh\npwd > s && mv s started\n");
        Process.Start("chmod", "+x " + exe).WaitForExit();
        var state = new Hashtable();
        var installer = Host(dir);
        installer.Install(state);
        installer.Commit(state);
        var started = Path.Combine(dir, "started");
        // Commit does not wait for the process; poll up to 50 × 100 ms, about 5 s.
        for (var i = 0; i < 50 && !File.Exists(started); i++) Thread.Sleep(100);
        Assert.Equal(dir, File.ReadAllText(started).Trim());
    }

    [Fact]
    public void CommitWithoutIubiReturnsAndStartsNothing()
    {
        var dir = NewDir();
        Host(null).Commit(new Hashtable());
        Host(dir).Commit(new Hashtable());
        Assert.Empty(Directory.GetFileSystemEntries(dir));
    }
}
