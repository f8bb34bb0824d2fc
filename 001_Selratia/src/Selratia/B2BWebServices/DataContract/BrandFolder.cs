namespace Selratia.B2BWebServices.DataContract {
    using System.Runtime.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BrandFolder", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices.DataContrac" +
        "t")]
    public class BrandFolder : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private Selratia.B2BWebServices.DataContract.BrandPreview[] brandsField;
        
        private Selratia.B2BWebServices.DataContract.BrandFolder[] childrenField;
        
        private System.Guid guidField;
        
        private string nameField;
        
        private System.Guid parentField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Selratia.B2BWebServices.DataContract.BrandPreview[] brands {
            get {
                return this.brandsField;
            }
            set {
                this.brandsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Selratia.B2BWebServices.DataContract.BrandFolder[] children {
            get {
                return this.childrenField;
            }
            set {
                this.childrenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid parent {
            get {
                return this.parentField;
            }
            set {
                this.parentField = value;
            }
        }
    }
}
