/*
 * Keeps one shared instance of each registered data logger command in a static dictionary, filled
 * once by the static constructor, and hands them out by diver command and request type. Keys join
 * the request type and the diver command. Two commands with the same code and field size can
 * therefore coexist when their request types differ, as the set and get date and time commands do.
 */
using log4net;
using ALTALIX.Diver.Interfaces;
using System.Collections.Generic;
using System.Reflection;

namespace ALTALIX.Diver.Communication.DataLoggerCommands
{
    public static class DataLoggerCommandFactory
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Keyed by GenerateKey. Every caller of Get receives the same command instance for a key.
        /// </summary>
        private static readonly Dictionary<string, IDataLoggerCommand> registeredCommand;

        static DataLoggerCommandFactory()
        {
            registeredCommand = new Dictionary<string, IDataLoggerCommand>();

            // Register base commands
            RegisterDataLoggerCommand(new SetDateTimeCommand());
            // Same diver command as the set command above (code D, field size 17, so D11), but the
            // Get request type gives a distinct key: Get|D11 versus Set|D11.
            RegisterDataLoggerCommand(new GetDateTimeCommand());
            RegisterDataLoggerCommand(new SetLocationCodeCommand());
            RegisterDataLoggerCommand(new SetSampleRateCommand());
            RegisterDataLoggerCommand(new StartCommand());
            RegisterDataLoggerCommand(new StopCommand());
            RegisterDataLoggerCommand(new FutureStartCommand());
        }

        /// <summary>
        /// Gets a registers command 
        /// </summary>
        /// <param name="diverCommand"></param>
        /// <param name="type"></param>
        /// <returns>Returns the command or null</returns>
        public static IDataLoggerCommand Get(string diverCommand, RequestType type)
        {
            string key = GenerateKey(diverCommand, type);
            // Commands not registered in the static constructor, such as the memory block or
            // status commands, always reach this null branch.
            if (!registeredCommand.ContainsKey(key))
            {
                log.Warn(string.Format("Key \"{0}\" was requested but is not registered", key));
                return null;
            }
            return registeredCommand[key];
        }

        /// <summary>
        /// Registers a command in the factory
        /// </summary>
        /// <param name="command"></param>
        private static void RegisterDataLoggerCommand(IDataLoggerCommand command)
        {
            // Commands with request type Unkown are logged and left out, so Get can never return
            // them.
            if (command.RequestType == RequestType.Unkown)
            {
                log.Error(string.Format("Skip command \"{0}\" cause it has the request type unkown", command.GetType().Name));
                return;
            }
            string key = GenerateKey(command.DiverCommand, command.RequestType);
            // On a duplicate key the earlier registration keeps its place and the later command is
            // only logged.
            if (registeredCommand.ContainsKey(key))
            {
                log.Error(string.Format("Skip command \"{0}\" cause the key is already defined as \"{1}\"", command.GetType().Name, registeredCommand[key].GetType().Name));
                return;
            }

            registeredCommand.Add(key, command);
        }


        /// <summary>
        /// Generates a unique key for a command from its request type and diver command
        /// </summary>
        /// <param name="diverCommand"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string GenerateKey(string diverCommand, RequestType type)
        {
            // For example, RequestType.Set with diver command L14 gives the key Set|L14.
            return type.ToString() + "|" + diverCommand;
        }
    }
}
