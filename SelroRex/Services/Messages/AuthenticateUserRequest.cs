/*
 * Unwrapped WCF message body for authenticating a user by email and password. The email is stored
 * in the inherited Id, so the base request and the serialized email element share one value.
 */
using System.Xml.Serialization;
using System.ServiceModel;

namespace SelroRex.Services.Messages
{
    [MessageContract(IsWrapped = false, WrapperNamespace = "http://api.sytevia.types/2010/9")]
    public class AuthenticateUserRequest : SyteVia.API.Services.Messages.IdentifierRequest
    {
        public AuthenticateUserRequest() { }
        /// <summary>
        /// The email goes to the base constructor rather than to Email, which reads the value back
        /// through Id.
        /// </summary>
        public AuthenticateUserRequest(string apiKey, string email, string password) : base(apiKey, email) { Password = password; }
        public AuthenticateUserRequest(string apiKey, string userToken, string machineToken, string email, string password) : base(apiKey, userToken, machineToken, email) { Password = password; }

        [MessageBodyMember(Name = "email", Namespace = "http://api.sytevia.types/2010/9", Order = 0)]
        public string Email { get { return Id; } set { Id = value; } }
        
        private string _password;
        /// <summary>
        /// Order 1 puts the password element after the email element in the message body.
        /// </summary>
        [MessageBodyMember(Name = "password", Namespace = "http://api.sytevia.types/2010/9", Order = 1)]
        public string Password { get { return _password; } set { _password = value; } }

    }
}
