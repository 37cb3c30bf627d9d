namespace SyteVia.Common
{
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Checks the certificates of the web services' servers.
    /// </summary>
    public static class WebservicesCertficateValidation
    {
        /// <summary>
        /// A <see cref="RemoteCertificateValidationCallback"/>: accepts the certificate when it has no policy errors.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Any policy error rejects the connection: a name mismatch, an untrusted chain or a
            // missing certificate.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
