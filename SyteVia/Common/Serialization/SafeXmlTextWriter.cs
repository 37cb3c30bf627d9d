namespace SyteVia.Common.Serialization
{
    using System.Xml;
    using System.Text;
    using System.IO;

    /// <summary>
    /// This class is used to encode text that is being written into the XML Tag values to prevent invalid character
    /// exceptions from occuring.
    /// </summary>
    public class SafeXmlTextWriter : XmlTextWriter
    {
        #region Class Constants
        /// <summary>
        /// Settings.Encoding, when set, wins over the constructor's encoding; the TextWriter
        /// constructor gives none, so UTF-16 is used there.
        /// </summary>
        private static readonly Encoding DEFAULT_ENCODING = Encoding.Unicode;
        #endregion Class Constants

        #region Private Variables
        private Encoding _utfEncoder = null;
        private Encoding _encoding = null;
        private object _utfEncoderSyncLock = new object();
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the SyteVia.Common.Serialization.SafeXmlTextWriter class using the specified XmlWriter.
        /// </summary>
        /// <param name="writer"></param>
        public SafeXmlTextWriter(TextWriter writer)
            : base(writer)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SyteVia.Common.Serialization.SafeXmlTextWriter class with
        /// the specified stream and encoding.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="encoding"></param>
        public SafeXmlTextWriter(Stream stream, Encoding encoding)
            : base(stream, encoding)
        {
            this._encoding = encoding;
        }

        /// <summary>
        /// Initializes a new instance of the SyteVia.Common.Serialization.SafeXmlTextWriter class with
        /// the specified file and encoding.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="encoding"></param>
        public SafeXmlTextWriter(string file, Encoding encoding)
            : base(file, encoding)
        {
            this._encoding = encoding;
        }
        #endregion Constructors

        #region Protected Member
        protected Encoding UtfEncoder
        {
            get
            {
                // The encoder is built once per writer under the lock. The second null test stops
                // two threads from both building it.
                if (null == this._utfEncoder)
                {
                    lock (this._utfEncoderSyncLock)
                    {
                        if (null == this._utfEncoder)
                        {
                            Encoding utfEncoder = this._encoding ?? DEFAULT_ENCODING;
                            if (this.Settings != null)
                            {
                                if (null != this.Settings.Encoding)
                                {
                                    utfEncoder = this.Settings.Encoding;
                                }
                            }

                            // Only the code page is kept. The fallbacks replace whatever the
                            // encoding cannot handle with nothing, so such characters are dropped
                            // rather than thrown on.
                            this._utfEncoder = Encoding.GetEncoding(utfEncoder.CodePage, new EncoderReplacementFallback(""), new DecoderReplacementFallback(""));
                        }
                    }
                }

                return this._utfEncoder;
            }
        }
        #endregion Protected Member
        #region Public members
        public override void WriteString(string text)
        {
            // Encoding and then decoding strips what the chosen encoding cannot carry, such as a
            // lone surrogate under UTF-16. Null is written as an empty string.
            byte[] bytes = this.UtfEncoder.GetBytes(text ?? string.Empty);
            string toWriteString = this.UtfEncoder.GetString(bytes);
            base.WriteString(toWriteString);
        }
        #endregion Public members

    }
}
