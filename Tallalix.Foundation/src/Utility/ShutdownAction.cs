namespace Tallalix.Foundation.Utility
{
    /// <summary>
    /// What SystemController.ShutdownSystem does with the machine.
    /// </summary>
    public enum ShutdownAction
    {
        Reboot,
        Shutdown,
    }
}
