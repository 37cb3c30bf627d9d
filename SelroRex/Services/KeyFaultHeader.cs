/*
 * Defines a SOAP header that carries a numeric fault code and a fault message, so that key-related
 * faults can travel in the message header.
 */
namespace SelroRex.Services
{
    using System.Web.Services.Protocols;
    
    
    public class KeyFaultHeader : System.Web.Services.Protocols.SoapHeader {
        private int codeField;
        private string messageField;
        
        public int FaultCode {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string FaultMessage {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        public KeyFaultHeader(string message, int faultCode)
        {
            FaultMessage = message;
            FaultCode = faultCode;
        }

        /// <summary>
        /// XML serialization of SOAP headers needs a public parameterless constructor, so this
        /// constructor must stay even though it sets nothing.
        /// </summary>
        public KeyFaultHeader()
        {
        }
    }
}
