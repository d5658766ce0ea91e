namespace Tallalix.Foundation.SystemLayer
{
    /// <summary>
    /// The processor architectures of a machine.
    /// </summary>
    public enum ProcessorArchType
    {
        x86,
        x64,
        Arm,
        Arm64,
    }
}
