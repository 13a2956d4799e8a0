// Stand-in for System.ServiceProcess' ServiceController, whose Status throws
// NotImplementedException under Mono. Compiled into the Samples instead of System.ServiceProcess
// when not building on Windows. The service it is asked about is the master server stand-in
// (the native library that CallerioNetSdkWrapper imports, built from stubs/NativeSdk.c), which is
// always there, so every service reports Running.
namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Running = 4,
    }

    public class ServiceController
    {
        public ServiceController(string name)
        {
        }

        public ServiceControllerStatus Status
        {
            get
            {
                return ServiceControllerStatus.Running;
            }
        }

        public void Dispose()
        {
        }
    }
}
