namespace Torritix.RALTARIO
{
    /// <summary>
    /// The program's constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The client's constants.
        /// </summary>
        public static class Client
        {
            /// <summary>
            /// The scheme of the requests the program handles.
            /// </summary>
            public const string ClientProtocol = "raltario.centennial";
        }
    }
}
