namespace CommonLib.IO.File
{
    /// <summary>
    /// The link type written into a pcap file's global header.
    /// </summary>
    public enum LinkLayerType
    {
        /// <summary>
        /// pcap's LINKTYPE_USER0, for private data.
        /// </summary>
        User0 = 147
    }
}
