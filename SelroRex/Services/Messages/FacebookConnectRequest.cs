/*
 * Unwrapped WCF message body for connecting a Facebook account. It carries the email, Facebook
 * user ID, access token, expiry and basic profile fields. There are two constructor families: one
 * takes only an API key, and the other also takes user and machine tokens. In each family, a short
 * constructor chains to the full one, filling every string field with an empty string and the
 * expiry with null. The email shares the inherited Id, so setting either one changes the other.
 */
using System;
using System.Xml.Serialization;
using System.ServiceModel;

namespace SelroRex.Services.Messages
{
    [MessageContract(IsWrapped = false, WrapperNamespace = "http://api.sytevia.types/2010/9")]
    public class FacebookConnectRequest : SyteVia.API.Services.Messages.IdentifierRequest
    {
        public FacebookConnectRequest() { }

        /// <summary>
        /// A request built from just the API key has string.Empty in every profile field and no
        /// expiry.
        /// </summary>
        public FacebookConnectRequest(string apiKey)
            : this(apiKey, string.Empty, string.Empty, string.Empty, null, string.Empty, string.Empty, string.Empty) { }

        /// <summary>
        /// The email is handed to the base constructor, and the Email property then reads it back
        /// through Id.
        /// </summary>
        public FacebookConnectRequest(string apiKey, string email, string facebookUserID, string accessToken, DateTime? expires, string firstName, string lastName, string gender)
            : base(apiKey, email)
        {
            this.FacebookUserID = facebookUserID;
            this.AccessToken = accessToken;
            this.Expires = expires;
            this.FirstName = firstName;
            this.LastName = lastName;
            this.Gender = gender;
        }

        /// <summary>
        /// Chains to the token-bearing constructor with empty profile fields and a null expiry.
        /// </summary>
        public FacebookConnectRequest(string apiKey, string userToken, string machineToken) 
            : this(apiKey, userToken, machineToken, string.Empty, string.Empty, string.Empty, null, string.Empty, string.Empty, string.Empty) { }

        /// <summary>
        /// This overload has the same field assignments as the API-key-only constructor; only the
        /// base call also passes the user and machine tokens.
        /// </summary>
        public FacebookConnectRequest(string apiKey, string userToken, string machineToken, string email, string facebookUserID, string accessToken, DateTime? expires, string firstName, string lastName, string gender)
            : base(apiKey, userToken, machineToken, email)
        {
            this.FacebookUserID = facebookUserID;
            this.AccessToken = accessToken;
            this.Expires = expires;
            this.FirstName = firstName;
            this.LastName = lastName;
            this.Gender = gender;
        }

        /// <summary>
        /// Order 0 makes email the first body element, followed by the Facebook fields in orders 1
        /// to 6.
        /// </summary>
        [MessageBodyMember(Name = "email", Namespace = "http://api.sytevia.types/2010/9", Order = 0)]
        public string Email { get { return Id; } set { Id = value; } }

        private string _facebookUserID;
        [MessageBodyMember(Name = "facebookUserID", Namespace = "http://api.sytevia.types/2010/9", Order = 1)]
        public string FacebookUserID { get { return _facebookUserID; } set { _facebookUserID = value; } }

        private string _accessToken;
        [MessageBodyMember(Name = "accessToken", Namespace = "http://api.sytevia.types/2010/9", Order = 2)]
        public string AccessToken { get { return _accessToken; } set { _accessToken = value; } }

        private DateTime? _expires;
        /// <summary>
        /// The expiry is nullable, so the short constructors can leave it unset instead of sending
        /// a default date.
        /// </summary>
        [MessageBodyMember(Name = "expires", Namespace = "http://api.sytevia.types/2010/9", Order = 3)]
        public DateTime? Expires { get { return _expires; } set { _expires = value; } }

        private string _firstName;
        [MessageBodyMember(Name = "firstName", Namespace = "http://api.sytevia.types/2010/9", Order = 4)]
        public string FirstName { get { return _firstName; } set { _firstName = value; } }

        private string _lastName;
        [MessageBodyMember(Name = "lastName", Namespace = "http://api.sytevia.types/2010/9", Order = 5)]
        public string LastName { get { return _lastName; } set { _lastName = value; } }

        private string _gender;
        [MessageBodyMember(Name = "gender", Namespace = "http://api.sytevia.types/2010/9", Order = 6)]
        public string Gender { get { return _gender; } set { _gender = value; } }
    }
}
