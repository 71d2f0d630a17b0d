namespace TZIDC_DOCUIP.Control
{
    using uFdiUIP.Core.Communication;

    /// <summary>
    /// Holds what the UIP's parts share.
    /// </summary>
    public static class TZIDCDOCUIPControl
    {
        /// <summary>
        /// Gets or sets the communication channel that the device model was handed.
        /// </summary>
        public static FdiCommunicationChannel CommunicationChannel { get; set; }
    }
}
