/*
 * Names the inherited client retry manager in this namespace and passes both names unchanged to
 * the base constructor.
 */
namespace SelroRex.Communication
{
    public class ClientRetryManager : SyteVia.API.Services.ClientRetry.ClientRetryManager
    {
        public ClientRetryManager(string distributorName, string productName)
            : base(distributorName, productName)
        {
        }

    }
}
