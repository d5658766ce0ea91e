using System.Runtime.InteropServices;

namespace Tallalix.Foundation.SystemLayer
{
    /// <summary>
    /// Facts about the machine's processor.
    /// </summary>
    public static class Processor
    {
        /// <summary>
        /// The processor architecture of the machine, whatever the process runs as.
        /// </summary>
        public static ProcessorArchType NativeArchitecture
        {
            get
            {
                switch (RuntimeInformation.OSArchitecture)
                {
                    case Architecture.X86:
                        return ProcessorArchType.x86;
                    case Architecture.Arm:
                        return ProcessorArchType.Arm;
                    case Architecture.Arm64:
                        return ProcessorArchType.Arm64;
                    default:
                        return ProcessorArchType.x64;
                }
            }
        }
    }
}
