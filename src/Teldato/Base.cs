using System;

namespace Teldato
{
    /// <summary>
    /// Root of the toolkit's classes. The SDK layer is brought up before the first of them is used
    /// and brought down once when the process ends.
    /// </summary>
    public abstract class Base
    {
        static Base()
        {
            DelphiInterface.InitializeSDKLayer();
            AppDomain.CurrentDomain.ProcessExit += delegate { DelphiInterface.FinalizeSDKLayer(); };
        }

        public static bool RunningInsideVirtualMachine()
        {
            return DelphiInterface.RunningInsideVirtualMachine();
        }
    }
}
