/*
 * Compares the virtual machine check with whether a flags line in /proc/cpuinfo holds hypervisor
 * as a whole space- or tab-separated word, so this test needs that file to exist.
 */
using System.IO;
using System.Linq;
using Teldato;
using Xunit;

// The native stand-ins hold one process-wide state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Teldato.Tests
{
    public class SdkLayerTests
    {
        [Fact]
        public void VirtualMachineCheckAnswersWhatCpuinfoSays()
        {
            bool flagged = File.ReadLines("/proc/cpuinfo").Any(line => line.StartsWith("flags") && line.Split(' ', '\t').Contains("hypervisor"));
            Assert.Equal(flagged, Base.RunningInsideVirtualMachine());
        }
    }
}
