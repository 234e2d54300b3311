/*
 * Writes each given log model through a new SysLogMessagesReadWrite instance.
 */
using MMLibD;

namespace ZenriVio
{
    public static class LogMessage
    {
        public static void Log(LogMessageModel model)
        {
            var messages = new SysLogMessagesReadWrite();
            messages.Write(model);
        }
    }
}
