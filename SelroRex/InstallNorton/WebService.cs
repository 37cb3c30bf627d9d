// The WSSelroRex web reference proxy of InstallNorton. It sits beside the WSSelroRex folder, not in it:
// that folder compiles into the shared library, while this proxy reads InstallNorton's own settings.
namespace SelroRex.InstallNorton.WSSelroRex {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WebServiceSoap", Namespace="http://api.sytevia.types/2010/9")]
    public partial class WebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public WebService() {
            this.Url = global::SelroRex.InstallNorton.Properties.Settings.Default.SelroRex_InstallNorton_WSSelroRex_WebService;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.sytevia.types/2010/9/ValidateThirdPartyInstall", RequestNamespace="http://api.sytevia.types/2010/9", ResponseNamespace="http://api.sytevia.types/2010/9", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ValidateThirdPartyInstall(string xml) {
            object[] results = this.Invoke("ValidateThirdPartyInstall", new object[] {
                        xml});
            return ((int)(results[0]));
        }
    }
}
