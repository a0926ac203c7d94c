/*
 * A plain LoggerImp that keeps type -1 and capacity 16000.
 */
namespace DiverOffice.BL {
    public class LoggerImpDefault : LoggerImp {

        public LoggerImpDefault(ILoggerConnection connection) : base(connection) { }

    }
}
