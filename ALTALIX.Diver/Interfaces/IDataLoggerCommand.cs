/*
 * Describes one logger command by name, code and data field size, and converts a parameter to a
 * request DiverFrame and a response DiverFrame back to data.
 */
using ALTALIX.Diver.Communication;

namespace ALTALIX.Diver.Interfaces
{
    public interface IDataLoggerCommand
    {
		string Name { get; }
		char CommandCode { get; }
        byte DataFieldSize { get; }
        string DiverCommand { get; }
        DataLoggerType SupportedDataLoggerType { get; }
        RequestType RequestType { get; }
        DiverFrame CreateRequest(object parameter);
        object GetResponseData(DiverFrame diverFrame);
    }
}
