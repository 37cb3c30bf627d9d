using SyteVia.Common.Client;

namespace SyteVia.API.Configuration
{
    /// <summary>
    /// Configuration of a program that calls the SyteVia API.
    /// </summary>
    public abstract class APIConfig : ClientStaticConfigBase
    {
        /// <summary>
        /// Initializes a new instance with the default values of its properties.
        /// </summary>
        protected APIConfig(string fileName) : base(fileName)
        {
        }

        /// <summary>
        /// Initializes a new instance for a distributor and product.
        /// </summary>
        protected APIConfig(string distributorName, string productName, string fileName) : base(distributorName, productName, fileName)
        {
        }

        /// <summary>Gets or sets the API key.</summary>
        public virtual string APIKey { get { return GetValue("apiKey"); } set { SetValue("apiKey", value); } }
    }
}
