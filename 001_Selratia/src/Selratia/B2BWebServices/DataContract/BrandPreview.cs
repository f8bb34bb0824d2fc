namespace Selratia.B2BWebServices.DataContract {
    using System.Runtime.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BrandPreview", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices.DataContrac" +
        "t")]
    public class BrandPreview : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private Selratia.B2BWebServices.DataContract.DesignPreview[] designsField;
        
        private Selratia.B2BWebServices.DataContract.FulltonePreview[] fulltonesField;
        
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
        public Selratia.B2BWebServices.DataContract.DesignPreview[] designs {
            get {
                return this.designsField;
            }
            set {
                this.designsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Selratia.B2BWebServices.DataContract.FulltonePreview[] fulltones {
            get {
                return this.fulltonesField;
            }
            set {
                this.fulltonesField = value;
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
