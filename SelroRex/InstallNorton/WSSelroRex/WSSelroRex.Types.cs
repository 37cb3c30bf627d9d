namespace SelroRex.InstallNorton.WSSelroRex {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class APIMessageRequest {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class MachineData {
    }

    // The event data the completion delegates of WSSelroRex.cs name; no proxy of this namespace raises them.
    public class DownloadCompleteCompletedEventArgs : System.EventArgs { }
    public class GetNavListChildrenHtmlCompletedEventArgs : System.EventArgs { }
    public class ValidateDownloadCountCompletedEventArgs : System.EventArgs { }
    public class ValidateDownloadCountDebugCompletedEventArgs : System.EventArgs { }
    public class ValidateRegistrationKeyCompletedEventArgs : System.EventArgs { }
    public class ValidateRegistrationKeyDebugCompletedEventArgs : System.EventArgs { }
    public class ValidateThirdPartyInstallCompletedEventArgs : System.EventArgs { }
}
