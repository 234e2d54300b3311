/*
 * Carries a startup driver's outcome: ReturnStatus stays false until startup completes, and the
 * Failed fields record where and why it stopped.
 */
using System.Windows;

namespace ZenriVio {
    public class StartupAppReturn {
        public Account.AccountStructure AccountData;
        public bool ReturnStatus = false;
        public string FailedLocation = "";
        public string FailedMessage = "";
        public string FailedDebugMsg = "";
        public string TraceLastStep = "";
    }
}
