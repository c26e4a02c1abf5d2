namespace InstallerActions
{
    /// <summary>
    /// Empty placeholder class.
    /// </summary>
    public class Placeholder
    {
    }
}
