/*
 * Defines the Stop request for a Diver data logger: a system request with command code 'E' and no
 * data field. CreateRequest throws a plain Exception for any non-null parameter and otherwise
 * builds a DiverFrame from DiverCommand with no payload. GetResponseData runs the base handling on
 * the reply and returns null.
 */
using System;

namespace ALTALIX.Diver.Communication.DataLoggerCommands
{
    public class StopCommand : DataLoggerCommandBase
    {

        public override string Name
        {
            get { return "Stop"; }
        }

        public override Char CommandCode
        {
            get { return 'E'; }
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
            get { return ALTALIX.Diver.Communication.RequestType.System; }
        }

        public override Diver.Communication.DiverFrame CreateRequest(object parameter)
        {
            if(parameter != null)
            {
                throw new Exception("Parameter should be null");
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
