namespace Selratia.B2BWebServices.DataContract {
    using System.Runtime.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FulltonePreview", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices.DataContrac" +
        "t")]
    public class FulltonePreview : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private double CField;
        
        private double LField;
        
        private double aField;
        
        private double bField;
        
        private Selratia.B2BWebServices.DataContract.FulltonePreview[] fpField;
        
        private System.Guid guidField;
        
        private double hField;
        
        private string idField;
        
        private string memoField;
        
        private string nameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double C {
            get {
                return this.CField;
            }
            set {
                this.CField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double L {
            get {
                return this.LField;
            }
            set {
                this.LField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double a {
            get {
                return this.aField;
            }
            set {
                this.aField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double b {
            get {
                return this.bField;
            }
            set {
                this.bField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Selratia.B2BWebServices.DataContract.FulltonePreview[] fp {
            get {
                return this.fpField;
            }
            set {
                this.fpField = value;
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
        public double h {
            get {
                return this.hField;
            }
            set {
                this.hField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string memo {
            get {
                return this.memoField;
            }
            set {
                this.memoField = value;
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
    }
}
