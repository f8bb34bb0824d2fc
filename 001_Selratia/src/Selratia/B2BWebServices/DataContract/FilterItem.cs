namespace Selratia.B2BWebServices.DataContract {
    using System.Runtime.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterItem", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices.DataContrac" +
        "t")]
    public class FilterItem : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string dtField;
        
        private string dvField;
        
        private string kField;
        
        private string lField;

        private string maxField;

        private string minField;
        
        private Selratia.B2BWebServices.DataContract.PredefinedValue[] pvField;
        
        private string reField;
        
        private int soField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string dt {
            get {
                return this.dtField;
            }
            set {
                this.dtField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string dv {
            get {
                return this.dvField;
            }
            set {
                this.dvField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string k {
            get {
                return this.kField;
            }
            set {
                this.kField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string l {
            get {
                return this.lField;
            }
            set {
                this.lField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Selratia.B2BWebServices.DataContract.PredefinedValue[] pv {
            get {
                return this.pvField;
            }
            set {
                this.pvField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string re {
            get {
                return this.reField;
            }
            set {
                this.reField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int so {
            get {
                return this.soField;
            }
            set {
                this.soField = value;
            }
        }
    }
}
