namespace SelroRex.Communication.WSSelroRex {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public partial class Software {
        
        private string descriptionField;
        
        private string softwareGUIDField;
        
        private System.Nullable<int> softwareTypeIDField;
        
        private bool softwareTypeIDFieldSpecified;
        
        private string softwareTypeField;
        
        private string packageDateField;
        
        private string packageVersionField;
        
        private string providerField;
        
        private string hashField;
        
        private string primaryExeFileNameField;
        
        private string primaryExeDateField;
        
        private string primaryExeVersionField;
        
        private string productCodeField;
        
        private System.Nullable<ManProdModTypes> matchTypeField;
        
        private bool matchTypeFieldSpecified;
        
        private System.Nullable<OperatingSystems> matchingOSField;
        
        private bool matchingOSFieldSpecified;
        
        private SupportFile[] supportFilesField;
        
        private KnowledgebaseArticle[] knowledgebaseArticlesField;
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string softwareGUID {
            get {
                return this.softwareGUIDField;
            }
            set {
                this.softwareGUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> softwareTypeID {
            get {
                return this.softwareTypeIDField;
            }
            set {
                this.softwareTypeIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool softwareTypeIDSpecified {
            get {
                return this.softwareTypeIDFieldSpecified;
            }
            set {
                this.softwareTypeIDFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string softwareType {
            get {
                return this.softwareTypeField;
            }
            set {
                this.softwareTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string packageDate {
            get {
                return this.packageDateField;
            }
            set {
                this.packageDateField = value;
            }
        }
        
        /// <remarks/>
        public string packageVersion {
            get {
                return this.packageVersionField;
            }
            set {
                this.packageVersionField = value;
            }
        }
        
        /// <remarks/>
        public string provider {
            get {
                return this.providerField;
            }
            set {
                this.providerField = value;
            }
        }
        
        /// <remarks/>
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
        
        /// <remarks/>
        public string primaryExeFileName {
            get {
                return this.primaryExeFileNameField;
            }
            set {
                this.primaryExeFileNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string primaryExeDate {
            get {
                return this.primaryExeDateField;
            }
            set {
                this.primaryExeDateField = value;
            }
        }
        
        /// <remarks/>
        public string primaryExeVersion {
            get {
                return this.primaryExeVersionField;
            }
            set {
                this.primaryExeVersionField = value;
            }
        }
        
        /// <remarks/>
        public string productCode {
            get {
                return this.productCodeField;
            }
            set {
                this.productCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ManProdModTypes> matchType {
            get {
                return this.matchTypeField;
            }
            set {
                this.matchTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool matchTypeSpecified {
            get {
                return this.matchTypeFieldSpecified;
            }
            set {
                this.matchTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<OperatingSystems> matchingOS {
            get {
                return this.matchingOSField;
            }
            set {
                this.matchingOSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool matchingOSSpecified {
            get {
                return this.matchingOSFieldSpecified;
            }
            set {
                this.matchingOSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("supportFile", IsNullable=false)]
        public SupportFile[] supportFiles {
            get {
                return this.supportFilesField;
            }
            set {
                this.supportFilesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("knowledgebaseArticle", IsNullable=false)]
        public KnowledgebaseArticle[] knowledgebaseArticles {
            get {
                return this.knowledgebaseArticlesField;
            }
            set {
                this.knowledgebaseArticlesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public partial class SupportFile {
        
        private string fileNameField;
        
        private long fileSizeField;
        
        private System.Nullable<System.DateTime> fileDateField;
        
        private string fileVersionField;
        
        private string fileHashField;
        
        private string fileProviderField;
        
        private string fileDescriptionField;
        
        private string fileMirrorField;
        
        private string fileMirror2Field;
        
        private string descriptionField;
        
        private string locationURLField;
        
        private string readMeURLField;
        
        private string kbLocationURLField;
        
        private string installCommentsField;
        
        /// <remarks/>
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public long fileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> fileDate {
            get {
                return this.fileDateField;
            }
            set {
                this.fileDateField = value;
            }
        }
        
        /// <remarks/>
        public string fileVersion {
            get {
                return this.fileVersionField;
            }
            set {
                this.fileVersionField = value;
            }
        }
        
        /// <remarks/>
        public string fileHash {
            get {
                return this.fileHashField;
            }
            set {
                this.fileHashField = value;
            }
        }
        
        /// <remarks/>
        public string fileProvider {
            get {
                return this.fileProviderField;
            }
            set {
                this.fileProviderField = value;
            }
        }
        
        /// <remarks/>
        public string fileDescription {
            get {
                return this.fileDescriptionField;
            }
            set {
                this.fileDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string fileMirror {
            get {
                return this.fileMirrorField;
            }
            set {
                this.fileMirrorField = value;
            }
        }
        
        /// <remarks/>
        public string fileMirror2 {
            get {
                return this.fileMirror2Field;
            }
            set {
                this.fileMirror2Field = value;
            }
        }
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string locationURL {
            get {
                return this.locationURLField;
            }
            set {
                this.locationURLField = value;
            }
        }
        
        /// <remarks/>
        public string readMeURL {
            get {
                return this.readMeURLField;
            }
            set {
                this.readMeURLField = value;
            }
        }
        
        /// <remarks/>
        public string kbLocationURL {
            get {
                return this.kbLocationURLField;
            }
            set {
                this.kbLocationURLField = value;
            }
        }
        
        /// <remarks/>
        public string installComments {
            get {
                return this.installCommentsField;
            }
            set {
                this.installCommentsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public partial class KnowledgebaseArticle {
        
        private string locationURLField;
        
        private string titleField;
        
        private int sequenceField;
        
        /// <remarks/>
        public string locationURL {
            get {
                return this.locationURLField;
            }
            set {
                this.locationURLField = value;
            }
        }
        
        /// <remarks/>
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        public int sequence {
            get {
                return this.sequenceField;
            }
            set {
                this.sequenceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public partial class WUDriverUpdate {
        
        private string driverProviderField;
        
        private string uniqueIDField;
        
        private string severityField;
        
        private string matchedOnField;
        
        private string driverDateField;
        
        private bool requiresRebootField;
        
        private bool requiresRebootFieldSpecified;
        
        private string driverManufacturerField;
        
        private string driverModelField;
        
        private string descriptionField;
        
        private string titleField;
        
        private string downloadURLField;
        
        /// <remarks/>
        public string driverProvider {
            get {
                return this.driverProviderField;
            }
            set {
                this.driverProviderField = value;
            }
        }
        
        /// <remarks/>
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        
        /// <remarks/>
        public string severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        /// <remarks/>
        public string matchedOn {
            get {
                return this.matchedOnField;
            }
            set {
                this.matchedOnField = value;
            }
        }
        
        /// <remarks/>
        public string driverDate {
            get {
                return this.driverDateField;
            }
            set {
                this.driverDateField = value;
            }
        }
        
        /// <remarks/>
        public bool requiresReboot {
            get {
                return this.requiresRebootField;
            }
            set {
                this.requiresRebootField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool requiresRebootSpecified {
            get {
                return this.requiresRebootFieldSpecified;
            }
            set {
                this.requiresRebootFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string driverManufacturer {
            get {
                return this.driverManufacturerField;
            }
            set {
                this.driverManufacturerField = value;
            }
        }
        
        /// <remarks/>
        public string driverModel {
            get {
                return this.driverModelField;
            }
            set {
                this.driverModelField = value;
            }
        }
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        public string downloadURL {
            get {
                return this.downloadURLField;
            }
            set {
                this.downloadURLField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public partial class DriverUpdate {
        
        private string driverProviderField;
        
        private string recommendedDriverGUIDField;
        
        private string recommendedDriverVersionField;
        
        private string recommendedDriverDateField;
        
        private bool reportAsOutOfDateField;
        
        private bool isManufacturerMatchField;
        
        private bool is64BitField;
        
        private bool isChipsetField;
        
        private string severityField;
        
        private string classField;
        
        private string classGUIDField;
        
        private string hashField;
        
        private string matchedOnField;
        
        private System.Nullable<OperatingSystems> matchingOSField;
        
        private SupportFile[] supportFilesField;
        
        private KnowledgebaseArticle[] knowledgebaseArticlesField;
        
        private string descriptionField;
        
        /// <remarks/>
        public string driverProvider {
            get {
                return this.driverProviderField;
            }
            set {
                this.driverProviderField = value;
            }
        }
        
        /// <remarks/>
        public string recommendedDriverGUID {
            get {
                return this.recommendedDriverGUIDField;
            }
            set {
                this.recommendedDriverGUIDField = value;
            }
        }
        
        /// <remarks/>
        public string recommendedDriverVersion {
            get {
                return this.recommendedDriverVersionField;
            }
            set {
                this.recommendedDriverVersionField = value;
            }
        }
        
        /// <remarks/>
        public string recommendedDriverDate {
            get {
                return this.recommendedDriverDateField;
            }
            set {
                this.recommendedDriverDateField = value;
            }
        }
        
        /// <remarks/>
        public bool reportAsOutOfDate {
            get {
                return this.reportAsOutOfDateField;
            }
            set {
                this.reportAsOutOfDateField = value;
            }
        }
        
        /// <remarks/>
        public bool isManufacturerMatch {
            get {
                return this.isManufacturerMatchField;
            }
            set {
                this.isManufacturerMatchField = value;
            }
        }
        
        /// <remarks/>
        public bool is64Bit {
            get {
                return this.is64BitField;
            }
            set {
                this.is64BitField = value;
            }
        }
        
        /// <remarks/>
        public bool isChipset {
            get {
                return this.isChipsetField;
            }
            set {
                this.isChipsetField = value;
            }
        }
        
        /// <remarks/>
        public string severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        /// <remarks/>
        public string @class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
            }
        }
        
        /// <remarks/>
        public string classGUID {
            get {
                return this.classGUIDField;
            }
            set {
                this.classGUIDField = value;
            }
        }
        
        /// <remarks/>
        public string hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
        
        /// <remarks/>
        public string matchedOn {
            get {
                return this.matchedOnField;
            }
            set {
                this.matchedOnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<OperatingSystems> matchingOS {
            get {
                return this.matchingOSField;
            }
            set {
                this.matchingOSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("supportFile", IsNullable=false)]
        public SupportFile[] supportFiles {
            get {
                return this.supportFilesField;
            }
            set {
                this.supportFilesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("knowledgebaseArticle", IsNullable=false)]
        public KnowledgebaseArticle[] knowledgebaseArticles {
            get {
                return this.knowledgebaseArticlesField;
            }
            set {
                this.knowledgebaseArticlesField = value;
            }
        }
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
}
