using System.ComponentModel;

namespace InstallerActions
{
    public partial class CustomInstaller
    {
        private IContainer components;

        #region private methods
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
