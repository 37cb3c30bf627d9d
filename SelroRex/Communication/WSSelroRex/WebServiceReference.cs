namespace SelroRex.Communication.WSSelroRex {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class Device {
        
        private string descriptionField;
        
        private string manufacturerField;
        
        private string deviceKeyField;
        
        private string classField;
        
        private string classGUIDField;
        
        private string driverDateField;
        
        private string driverVersionField;
        
        private string driverDescriptionField;
        
        private string driverProviderField;
        
        private bool isSystemField;
        
        private string[] hardwareIDsField;
        
        private string[] compatibleIDsField;
        
        private DriverUpdate driverUpdateValuesField;
        
        private bool isUnpluggedField;
        
        private SupportFile[] supportFilesField;
        
        private KnowledgebaseArticle[] knowledgebaseArticlesField;
        
        private DriverUpdate[] alternateDriverUpdateValuesField;
        
        private WUDriverUpdate wuDriverUpdateValuesField;
        
        private string driverUpdateTypeField;
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
            }
        }
        
        public string deviceKey {
            get {
                return this.deviceKeyField;
            }
            set {
                this.deviceKeyField = value;
            }
        }
        
        public string @class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
            }
        }
        
        public string classGUID {
            get {
                return this.classGUIDField;
            }
            set {
                this.classGUIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string driverDate {
            get {
                return this.driverDateField;
            }
            set {
                this.driverDateField = value;
            }
        }
        
        public string driverVersion {
            get {
                return this.driverVersionField;
            }
            set {
                this.driverVersionField = value;
            }
        }
        
        public string driverDescription {
            get {
                return this.driverDescriptionField;
            }
            set {
                this.driverDescriptionField = value;
            }
        }
        
        public string driverProvider {
            get {
                return this.driverProviderField;
            }
            set {
                this.driverProviderField = value;
            }
        }
        
        public bool isSystem {
            get {
                return this.isSystemField;
            }
            set {
                this.isSystemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("hardwareID", IsNullable=false)]
        public string[] hardwareIDs {
            get {
                return this.hardwareIDsField;
            }
            set {
                this.hardwareIDsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("compatibleID", IsNullable=false)]
        public string[] compatibleIDs {
            get {
                return this.compatibleIDsField;
            }
            set {
                this.compatibleIDsField = value;
            }
        }
        
        public DriverUpdate driverUpdateValues {
            get {
                return this.driverUpdateValuesField;
            }
            set {
                this.driverUpdateValuesField = value;
            }
        }
        
        public bool isUnplugged {
            get {
                return this.isUnpluggedField;
            }
            set {
                this.isUnpluggedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("supportFile", IsNullable=false)]
        public SupportFile[] supportFiles {
            get {
                return this.supportFilesField;
            }
            set {
                this.supportFilesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("knowledgebaseArticle", IsNullable=false)]
        public KnowledgebaseArticle[] knowledgebaseArticles {
            get {
                return this.knowledgebaseArticlesField;
            }
            set {
                this.knowledgebaseArticlesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("driverUpdateValues", IsNullable=false)]
        public DriverUpdate[] alternateDriverUpdateValues {
            get {
                return this.alternateDriverUpdateValuesField;
            }
            set {
                this.alternateDriverUpdateValuesField = value;
            }
        }
        
        public WUDriverUpdate wuDriverUpdateValues {
            get {
                return this.wuDriverUpdateValuesField;
            }
            set {
                this.wuDriverUpdateValuesField = value;
            }
        }
        
        public string driverUpdateType {
            get {
                return this.driverUpdateTypeField;
            }
            set {
                this.driverUpdateTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class MachineHeuristicsData {
        
        private int keyField;
        
        private string valueField;
        
        private bool isLaptopField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isLaptop {
            get {
                return this.isLaptopField;
            }
            set {
                this.isLaptopField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class MachineHeuristics {
        
        private MatchTypes matchTypeField;
        
        private bool matchTypeFieldSpecified;
        
        private MachineHeuristicsData manufacturerDataField;
        
        private MachineHeuristicsData productLineDataField;
        
        private MachineHeuristicsData modelDataField;
        
        private string manufacturerField;
        
        private string modelField;
        
        private string mbManufacturerField;
        
        private string mbModelField;
        
        private string mbProductLineField;
        
        private IntelligenceTypes intelligenceTypeField;
        
        public MatchTypes matchType {
            get {
                return this.matchTypeField;
            }
            set {
                this.matchTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool matchTypeSpecified {
            get {
                return this.matchTypeFieldSpecified;
            }
            set {
                this.matchTypeFieldSpecified = value;
            }
        }
        
        public MachineHeuristicsData manufacturerData {
            get {
                return this.manufacturerDataField;
            }
            set {
                this.manufacturerDataField = value;
            }
        }
        
        public MachineHeuristicsData productLineData {
            get {
                return this.productLineDataField;
            }
            set {
                this.productLineDataField = value;
            }
        }
        
        public MachineHeuristicsData modelData {
            get {
                return this.modelDataField;
            }
            set {
                this.modelDataField = value;
            }
        }
        
        public string manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
            }
        }
        
        public string model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }
        
        public string mbManufacturer {
            get {
                return this.mbManufacturerField;
            }
            set {
                this.mbManufacturerField = value;
            }
        }
        
        public string mbModel {
            get {
                return this.mbModelField;
            }
            set {
                this.mbModelField = value;
            }
        }
        
        public string mbProductLine {
            get {
                return this.mbProductLineField;
            }
            set {
                this.mbProductLineField = value;
            }
        }
        
        public IntelligenceTypes intelligenceType {
            get {
                return this.intelligenceTypeField;
            }
            set {
                this.intelligenceTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class MachineData {
        
        private OperatingSystems operatingSystemField;
        
        private string manufacturerField;
        
        private string modelField;
        
        private string mbManufacturerField;
        
        private string mbProductLineField;
        
        private string mbModelField;
        
        private MachineHeuristics machineHeuristicsField;
        
        private Device[] devicesField;
        
        private Software[] softwareUpdatesField;
        
        public OperatingSystems operatingSystem {
            get {
                return this.operatingSystemField;
            }
            set {
                this.operatingSystemField = value;
            }
        }
        
        public string manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
            }
        }
        
        public string model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }
        
        public string mbManufacturer {
            get {
                return this.mbManufacturerField;
            }
            set {
                this.mbManufacturerField = value;
            }
        }
        
        public string mbProductLine {
            get {
                return this.mbProductLineField;
            }
            set {
                this.mbProductLineField = value;
            }
        }
        
        public string mbModel {
            get {
                return this.mbModelField;
            }
            set {
                this.mbModelField = value;
            }
        }
        
        public MachineHeuristics machineHeuristics {
            get {
                return this.machineHeuristicsField;
            }
            set {
                this.machineHeuristicsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("device", IsNullable=false)]
        public Device[] devices {
            get {
                return this.devicesField;
            }
            set {
                this.devicesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("software", IsNullable=false)]
        public Software[] softwareUpdates {
            get {
                return this.softwareUpdatesField;
            }
            set {
                this.softwareUpdatesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class APIMessageRequestHeader {
        
        private string userTokenField;
        
        private string machineTokenField;
        
        private string cultureField;
        
        private bool suppressWriteExceptionsField;
        
        public string userToken {
            get {
                return this.userTokenField;
            }
            set {
                this.userTokenField = value;
            }
        }
        
        public string machineToken {
            get {
                return this.machineTokenField;
            }
            set {
                this.machineTokenField = value;
            }
        }
        
        public string culture {
            get {
                return this.cultureField;
            }
            set {
                this.cultureField = value;
            }
        }
        
        public bool suppressWriteExceptions {
            get {
                return this.suppressWriteExceptionsField;
            }
            set {
                this.suppressWriteExceptionsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FacebookConnectRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FileDownloadRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IdentifierRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MachineDataRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MachineHeuristicsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchManProdModRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WhiteLabelMetaDataRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthenticateUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(APIMessageResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(APIMessageRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ManProdModCollectionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ManufacturerCollectionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelCollectionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductLineCollectionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserAccountInfoResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WhiteLabelMetaDataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IdentifierResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FileDownloadResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MachineDataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MachineHeuristicsResponse))]
    public abstract class APIMessageBase {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ManProdModCollectionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ManufacturerCollectionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelCollectionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductLineCollectionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserAccountInfoResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WhiteLabelMetaDataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IdentifierResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FileDownloadResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MachineDataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MachineHeuristicsResponse))]
    public class APIMessageResponse : APIMessageBase {
        
        private APIMessageResponseHeader responseHeaderField;
        
        private string stateField;
        
        public APIMessageResponseHeader ResponseHeader {
            get {
                return this.responseHeaderField;
            }
            set {
                this.responseHeaderField = value;
            }
        }
        
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class UserAccountInfoResponse : APIMessageResponse {
        
        private string registrationKeyField;
        
        private System.Nullable<System.DateTime> licenseExpirationField;
        
        private int licensesRemainingField;
        
        public string RegistrationKey {
            get {
                return this.registrationKeyField;
            }
            set {
                this.registrationKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LicenseExpiration {
            get {
                return this.licenseExpirationField;
            }
            set {
                this.licenseExpirationField = value;
            }
        }
        
        public int LicensesRemaining {
            get {
                return this.licensesRemainingField;
            }
            set {
                this.licensesRemainingField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class WhiteLabelMetaDataResponse : APIMessageResponse {
        
        private string whiteLabelIDField;
        
        private WhiteLabelMetaData[] whiteLabelsField;
        
        public string WhiteLabelID {
            get {
                return this.whiteLabelIDField;
            }
            set {
                this.whiteLabelIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("whiteLabel")]
        public WhiteLabelMetaData[] whiteLabels {
            get {
                return this.whiteLabelsField;
            }
            set {
                this.whiteLabelsField = value;
            }
        }
    }
}
