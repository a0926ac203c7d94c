namespace ALTALIX.Diver.Communication
{
    /// <summary>
    /// Kind of command sent to a device.
    /// </summary>
    public enum RequestType : byte
    {
        Unkown = 0x00,

        /// <summary>
        ///     *set*: a set command.
        /// </summary>
        Set = 0x01,

        /// <summary>
        ///     *get*: a get command.
        /// </summary>
        Get = 0x02,

        System = 0x03
    }
}
