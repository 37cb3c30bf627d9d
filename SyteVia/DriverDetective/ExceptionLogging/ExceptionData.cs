namespace SyteVia.DriverDetective.ExceptionLogging
{
    //-------------------------------------------
    // EXCEPTION DATA CLASS
    // (This class captures an exception
    // instance so it can be serialized
    // to XML.)
    [System.Xml.Serialization.XmlRoot("exceptionData")]
    [System.Xml.Serialization.XmlInclude(typeof(WebExceptionData))]
    public class ExceptionData
    {
        /// <summary>
        /// _origex lives only in memory. OriginalException is XmlIgnore, so after deserializing it
        /// is null.
        /// </summary>
        System.Exception _origex;
        string _exceptionType;
        string _smethod;
        string _stack;
        string _ssource;
        string _exceptionName;
        string _message;



        //--------------------------------
        // ORIGINAL EXCEPTION
        // (this is not serialized out)
        [System.Xml.Serialization.XmlIgnore]
        public System.Exception OriginalException
        {
            get
            {
                return _origex;
            }
            private set
            {
                _origex = value;
            }
        }


        //--------------------------------
        // EXCEPTION TYPE PROPERTY
        // (custom exceptions should use
        // this to serialize correctly.  You
        // can also use it to get the original
        // exception type info.)
        [System.Xml.Serialization.XmlElement("exceptionType")]
        public string ExceptionType
        {
            // Holds the assembly-qualified name, so Type.GetType can find the type again.
            // ExceptionName holds only the short name.
            get
            {
                return _exceptionType;
            }
            set
            {
                _exceptionType = value;
            }
        }


        [System.Xml.Serialization.XmlElement("exceptionName")]
        public string ExceptionName
        {
            get
            {
                return _exceptionName;
            }
            set
            {
                _exceptionName = value;
            }
        }


        [System.Xml.Serialization.XmlElement("targetSite")]
        public string TargetSite
        {
            get
            {
                return _smethod;
            }
            set
            {
                _smethod = value;
            }
        }


        [System.Xml.Serialization.XmlElement("source")]
        public string Source
        {
            get
            {
                return _ssource;
            }
            set
            {
                _ssource = value;
            }
        }


        [System.Xml.Serialization.XmlElement("message")]
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }
      
        [System.Xml.Serialization.XmlElement("stackTrace")]
        public string StackTrace
        {
            get
            {
                return _stack;
            }
            set
            {
                _stack = value;
            }
        }

        // GENERIC CONSTRUCTOR
        public ExceptionData(System.Exception ex)
        {
            // ex must not be null, because GetType would throw NullReferenceException.
            System.Type t = ex.GetType();

            _origex = ex;
            _exceptionName = t.Name;
            _exceptionType = t.AssemblyQualifiedName;
            _message = ex.Message;
            _ssource = ex.Source;
            // Convert.ToString gives an empty string when TargetSite is null (as for an exception
            // that was never thrown), where calling ToString directly would throw.
            _smethod = System.Convert.ToString(ex.TargetSite);
            // Null for an exception that was never thrown.
            _stack = ex.StackTrace;
        }

        /// <summary>
        /// XmlSerializer needs this to deserialize. It leaves every field null until the serializer
        /// fills them.
        /// </summary>
        public ExceptionData()
        {
        }
    }


    //-------------------------------------------
    // WEB EXCEPTION DATA CLASS
    // (Derives from ExceptionData and
    // adds specific data from the
    // WebException class.
    public class WebExceptionData : ExceptionData
    {
        string _sstatus;
        bool _bHasProxy;


        //--------------------------------
        // SOME ADDITIONAL WEB-SPECIFIC 
        // EXCEPTION PROPERTIES
        [System.Xml.Serialization.XmlElement("statusCode")]
        public string StatusCode
        {
            get
            {
                return _sstatus;
            }
            set
            {
                _sstatus = value;
            }
        }

        [System.Xml.Serialization.XmlElement("hasProxy")]
        public bool HasProxy
        {
            get
            {
                return _bHasProxy;
            }
            set
            {
                _bHasProxy = value;
            }
        }

        // SPECIAL CONSTRUCTOR THAT TAKES 
        // A WEB EXCEPTION AS AN ARGUMENT.
        public WebExceptionData(System.Net.WebException webex)
            : base(webex)
        {
            // ADD SOME ADDITIONAL CODE 
            // TO PULL OUT THE STATUS.
            this.StatusCode = webex.Status.ToString();

            // IF THIS EXCEPTION INCLUDES URI DATA,
            // PULL THAT OUT AND TRY TO SET THE HasProxy PROPERTY.
            if (webex.Data.Count > 0)
            {
                // 'is' is false for a missing key or a value that is not a Uri. HasProxy then
                // stays false.
                if (webex.Data["URI"] is System.Uri)
                {
                    System.Uri uri = (System.Uri)webex.Data["URI"];

                    System.Net.IWebProxy proxy = System.Net.WebRequest.DefaultWebProxy;
                    // With no default proxy the address is compared with itself, so HasProxy comes
                    // out false.
                    System.Uri proxyUri = proxy == null ? uri : proxy.GetProxy(uri);

                    // GetProxy returns the address itself when the request bypasses the proxy.
                    // Uri's != compares by value, so true means a proxy address was found.
                    this.HasProxy = (uri != proxyUri);
                }
            }
        }

        /// <summary>
        /// Required by XmlSerializer, including when the type is reached through XmlInclude.
        /// </summary>
        public WebExceptionData()
            : base()
        {
        }
    }
}
