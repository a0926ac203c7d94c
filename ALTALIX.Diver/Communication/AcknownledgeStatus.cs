namespace ALTALIX.Diver.Communication
{
    /// <summary>
    /// Device answer to a get or set command.
    /// </summary>
    public enum AcknownledgeStatus : byte
    {
        Unkown = 0x00,

        /// <summary>
        ///     ACK: Positive acknowledge response of requested data or a set command
        /// </summary>
        Ack = 0x01,

        /// <summary>
        ///     NAK: Negative acknowledge response. A request for data or a set command is wrongly answered by an NAK.
        /// </summary>
        Nack = 0x02
    }
}
