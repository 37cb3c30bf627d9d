using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace SelroRex.InstallNorton.WSSelroRex {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class SearchManProdModRequest : APIMessageRequest {
        
        private System.Nullable<int> manufacturerIDField;
        
        private System.Nullable<int> productLineIDField;
        
        private string modelFullNameField;
        
        private string fullTextSearchField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ManufacturerID {
            get {
                return this.manufacturerIDField;
            }
            set {
                this.manufacturerIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ProductLineID {
            get {
                return this.productLineIDField;
            }
            set {
                this.productLineIDField = value;
            }
        }
        
        public string ModelFullName {
            get {
                return this.modelFullNameField;
            }
            set {
                this.modelFullNameField = value;
            }
        }
        
        public string FullTextSearch {
            get {
                return this.fullTextSearchField;
            }
            set {
                this.fullTextSearchField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class MachineHeuristicsRequest : APIMessageRequest {
        
        private string manufacturerNameField;
        
        private string modelNameField;
        
        public string ManufacturerName {
            get {
                return this.manufacturerNameField;
            }
            set {
                this.manufacturerNameField = value;
            }
        }
        
        public string ModelName {
            get {
                return this.modelNameField;
            }
            set {
                this.modelNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public class MachineDataRequest : APIMessageRequest {
        
        private MachineData machineDataField;
        
        public MachineData MachineData {
            get {
                return this.machineDataField;
            }
            set {
                this.machineDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void DownloadCompleteCompletedEventHandler(object sender, DownloadCompleteCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetNavListChildrenHtmlCompletedEventHandler(object sender, GetNavListChildrenHtmlCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public enum IntelligenceTypes {
        
        None,
        
        OEM,
        
        MB,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public enum ManufacturerTypes {
        
        Manufacturer,
        
        Motherboard,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public enum MatchTypes {
        
        None,
        
        Model,
        
        ProductLine,
        
        Manufacturer,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.sytevia.types/2010/9")]
    public enum OperatingSystems {
        
        Unknown,
        
        Win2000,
        
        Win2000_x64,
        
        WinXP,
        
        WinXP_x64,
        
        Win2003,
        
        Win2003_x64,
        
        Vista,
        
        Vista_x64,
        
        Win7,
        
        Win7_x64,
        
        Win2008,
        
        Win2008_x64,
        
        Win2008R2,
        
        Win2008R2_x64,
        
        AllOperatingSystems,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ValidateDownloadCountCompletedEventHandler(object sender, ValidateDownloadCountCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ValidateDownloadCountDebugCompletedEventHandler(object sender, ValidateDownloadCountDebugCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ValidateRegistrationKeyCompletedEventHandler(object sender, ValidateRegistrationKeyCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ValidateRegistrationKeyDebugCompletedEventHandler(object sender, ValidateRegistrationKeyDebugCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ValidateThirdPartyInstallCompletedEventHandler(object sender, ValidateThirdPartyInstallCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void WriteLogEntryCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}

[Flags]
public enum NortonInstallStatuses {
  Unknown = 0,
  CheckedNotInstalled = 1,
  CheckedIsAdministrator = 2,
  CheckedOperatingSystemKnown = 4,
  CheckedGeoLocation = 8,
  CheckedOperatingSystemValid = 16,
  CheckedDiskSpace = 32,
  CheckedRam = 64,
  CheckedUserAccepted = 128,
  Installed = 256
}

namespace SyteVia.Common {
  [Flags, XmlType(IncludeInSchema=false)]
  public enum OperatingSystems : long {
    //values of this FlagsEnum must not exceed 32 bits (0x00000000FFFFFFFF) !!!
    [OperatingSystemInfo(0L, "UK", "Unknown", "UK", PlatformID.Unix, 0, -1, false, WindowsProductTypes.Unknown, false, false, OperatingSystems.Unknown, OperatingSystems.Unknown, false)]
    Unknown = 0x0000L,

    [OperatingSystemInfo(1L, "95", "Windows 95", "95", PlatformID.Win32Windows, 4, 0, true, WindowsProductTypes.Unknown, false, false, OperatingSystems.Win98, OperatingSystems.Unknown, false)]
    Win95 = 0x0001L,

    [OperatingSystemInfo(2L, "98", "Windows 98", "98", PlatformID.Win32Windows, 4, 10, true, WindowsProductTypes.Unknown, false, false, OperatingSystems.WinMe, OperatingSystems.Win95, false)]
    Win98 = 0x0002L,

    [OperatingSystemInfo(4L, "ME", "Windows Me", "Me", PlatformID.Win32Windows, 4, 90, true, WindowsProductTypes.Unknown, false, false, OperatingSystems.Unknown, OperatingSystems.Win98, false)]
    WinMe = 0x0004L,

    [OperatingSystemInfo(8L, "NT351", "Windows NT 3.51", "NT 3.51", PlatformID.Win32NT, 3, -1, false, WindowsProductTypes.Unknown, false, false, OperatingSystems.WinNT40, OperatingSystems.Unknown, false)]
    WinNT35 = 0x0008L,

    [OperatingSystemInfo(16L, "NT40", "Windows NT 4.0", "NT 4.0", PlatformID.Win32NT, 4, -1, false, WindowsProductTypes.Unknown, false, false, OperatingSystems.Win2000, OperatingSystems.WinNT35, false)]
    WinNT40 = 0x0010L,

    [OperatingSystemInfo(32L, "2000", "Windows 2000", "2000", PlatformID.Win32NT, 5, 0, true, WindowsProductTypes.Unknown, false, false, OperatingSystems.WinXP, OperatingSystems.WinNT40, true)]
    Win2000 = 0x0020L,

    [OperatingSystemInfo(64L, "200064", "Windows 2000 64-bit", "2000 64-bit", PlatformID.Win32NT, 5, 0, true, WindowsProductTypes.Unknown, false, true, OperatingSystems.WinXP_x64, OperatingSystems.Unknown, false)]
    Win2000_x64 = 0x0040L,

    [OperatingSystemInfo(128L, "XP", "Windows XP", "XP", PlatformID.Win32NT, 5, 1, true, WindowsProductTypes.Unknown, false, false, OperatingSystems.Vista, OperatingSystems.Win2000, true)]
    WinXP = 0x0080L,

    [OperatingSystemInfo(256L, "XP64", "Windows XP 64-bit", "XP 64-bit", PlatformID.Win32NT, 5, 2, true, WindowsProductTypes.Workstation, true, true, OperatingSystems.Vista_x64, OperatingSystems.Win2000_x64, true)]
    WinXP_x64 = 0x0100L,

    [OperatingSystemInfo(512L, "2003", "Windows Server 2003", "2003", PlatformID.Win32NT, 5, 2, true, WindowsProductTypes.Server, true, false, OperatingSystems.Win2008, OperatingSystems.Unknown, true)]
    Win2003 = 0x0200L,

    [OperatingSystemInfo(1024L, "200364", "Windows Server 2003 64-bit", "2003 64-bit", PlatformID.Win32NT, 5, 2, true, WindowsProductTypes.Server, true, true, OperatingSystems.Win2008_x64, OperatingSystems.Unknown, true)]
    Win2003_x64 = 0x0400L,

    [OperatingSystemInfo(2048L, "Vista", "Windows Vista", "Vista", PlatformID.Win32NT, 6, 0, true, WindowsProductTypes.Workstation, true, false, OperatingSystems.Win7, OperatingSystems.WinXP, true)]
    Vista = 0x0800L,

    [OperatingSystemInfo(4096L, "Vista64", "Windows Vista 64-bit", "Vista 64-bit", PlatformID.Win32NT, 6, 0, true, WindowsProductTypes.Workstation, true, true, OperatingSystems.Win7_x64, OperatingSystems.WinXP_x64, true)]
    Vista_x64 = 0x1000L,

    [OperatingSystemInfo(8192L, "2008", "Windows Server 2008", "2008", PlatformID.Win32NT, 6, 0, true, WindowsProductTypes.Server, true, false, OperatingSystems.Win2008R2, OperatingSystems.Win2003, true)]
    Win2008 = 0x2000L,

    [OperatingSystemInfo(16384L, "200864", "Windows Server 2008 64-bit", "2008 64-bit", PlatformID.Win32NT, 6, 0, true, WindowsProductTypes.Server, true, true, OperatingSystems.Win2008R2_x64, OperatingSystems.Win2003_x64, true)]
    Win2008_x64 = 0x4000L,

    [OperatingSystemInfo(32768L, "WIN7", "Windows 7", "Win 7", PlatformID.Win32NT, 6, 1, true, WindowsProductTypes.Workstation, true, false, OperatingSystems.Win8, OperatingSystems.Vista, true)]
    Win7 = 0x8000L,

    [OperatingSystemInfo(65536L, "WIN764", "Windows 7 64-bit", "Win 7 64-bit", PlatformID.Win32NT, 6, 1, true, WindowsProductTypes.Workstation, true, true, OperatingSystems.Win8_x64, OperatingSystems.Vista_x64, true)]
    Win7_x64 = 0x10000L,

    [OperatingSystemInfo(131072L, "2008R2", "Windows Server 2008 R2", "2008 R2", PlatformID.Win32NT, 6, 1, true, WindowsProductTypes.Server, true, false, OperatingSystems.Win2012, OperatingSystems.Win2008, true)]
    Win2008R2 = 0x20000L,

    [OperatingSystemInfo(262144L, "2008R264", "Windows Server 2008 R2 64-bit", "2008 R2 64-bit", PlatformID.Win32NT, 6, 1, true, WindowsProductTypes.Server, true, true, OperatingSystems.Win2012_x64, OperatingSystems.Win2008_x64, true)]
    Win2008R2_x64 = 0x40000L,

    [OperatingSystemInfo(524288L, "WIN8", "Windows 8", "Win 8", PlatformID.Win32NT, 6, 2, true, WindowsProductTypes.Workstation, true, false, OperatingSystems.Unknown, OperatingSystems.Win7, true)]
    Win8 = 0x80000L,

    [OperatingSystemInfo(1048576L, "WIN864", "Windows 8 64-bit", "Win 8 64-bit", PlatformID.Win32NT, 6, 2, true, WindowsProductTypes.Workstation, true, true, OperatingSystems.Unknown, OperatingSystems.Win7_x64, true)]
    Win8_x64 = 0x100000L,

    [OperatingSystemInfo(2097152L, "2012", "Windows Server 2012", "2012", PlatformID.Win32NT, 6, 2, true, WindowsProductTypes.Server, true, false, OperatingSystems.Unknown, OperatingSystems.Win2008R2, true)]
    Win2012 = 0x200000L,

    [OperatingSystemInfo(4194304L, "201264", "Windows Server 2012 64-bit", "2012 64-bit", PlatformID.Win32NT, 6, 2, true, WindowsProductTypes.Server, true, true, OperatingSystems.Unknown, OperatingSystems.Win2008R2_x64, true)]
    Win2012_x64 = 0x400000L,

    [OperatingSystemInfo(8388607L, "ALL", "All Operating Systems", "ALL", PlatformID.Unix, 0, -1, false, WindowsProductTypes.Unknown, false, false, OperatingSystems.Unknown, OperatingSystems.Unknown, false)]
    AllOperatingSystems = 0x7FFFFF
  }

  public enum WindowsProductTypes {
    Unknown = 0,
    Workstation = 1,
    DomainController = 2,
    Server = 3
  }
}

namespace SyteVia.Common.Cryptography {
  public enum HashTypes {
    MD5 = 0,
    SHA1 = 1,
    SHA256 = 2,
    SHA512 = 3,
  }
}

namespace SyteVia.Common.Serialization {
  public delegate void XmlReaderHelperDelegate(XmlReaderHelper helper);
}
