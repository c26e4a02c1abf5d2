// Example host: does InstallUtil's part and no more. It loads the assembly named first, gives each public
// Installer marked [RunInstaller(true)] a Context holding each key=value argument, and calls Install then
// Commit, or Uninstall when /u is given.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;

static class Host
{
    static void Main(string[] args)
    {
        foreach (var type in Assembly.LoadFrom(args[0]).GetExportedTypes())
        {
            var run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
            if (run == null || !run.RunInstaller || !typeof(Installer).IsAssignableFrom(type))
                continue;

            var installer = (Installer)Activator.CreateInstance(type);
            installer.Context = new InstallContext();
            foreach (var pair in args.Skip(1).Select(a => a.Split(new[] { '=' }, 2)).Where(p => p.Length == 2))
                installer.Context.Parameters[pair[0]] = pair[1];

            var state = new Hashtable();
            if (args.Contains("/u"))
                installer.Uninstall(state);
            else
            {
                installer.Install(state);
                installer.Commit(state);
            }
        }
    }
}
