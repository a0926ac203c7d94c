/*
 * Defines the Start request for a Diver data logger: a system request with command code 'B' and no
 * data field. CreateRequest throws an ArgumentException for any non-null parameter and otherwise
 * builds a DiverFrame from DiverCommand with no payload. GetResponseData runs the base handling on
 * the reply and returns null, so callers get no result value.
 */
using System;

namespace ALTALIX.Diver.Communication.DataLoggerCommands
{
    public class StartCommand : DataLoggerCommandBase
    {
        public override string Name
        {
            get { return "Start"; }
        }

        public override Char CommandCode
        {
            get { return 'B'; }
        }

        public override byte DataFieldSize
        {
            get { return 0; }
        }

        public override DataLoggerType SupportedDataLoggerType
        {
            get { return DataLoggerType.Diver; }
        }

        public override RequestType RequestType
        {
            get { return RequestType.System; }
        }

        public override Diver.Communication.DiverFrame CreateRequest(object parameter)
        {
            if(parameter != null)
            {
                throw new ArgumentException("Parameter should be null");
            }

            return new DiverFrame(DiverCommand, null);
        }

        public override object GetResponseData(DiverFrame diverFrame)
        {
            // The base call still runs its own handling of the reply frame; whatever it returns is
            // discarded.
            base.GetResponseData(diverFrame);
            return null;
        }
    }
}
