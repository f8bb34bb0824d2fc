namespace Selratia.B2BWebServices
{
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MeasurementConditions", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices")]
    public class MeasurementConditions : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int datapointsField;
        
        private string filterField;
        
        private Geometry geoField;
        
        private string instrumentField;
        
        private int maxField;
        
        private int minField;
        
        private int resField;
        
        private string serialnumberField;
        
        private string specularField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int datapoints {
            get {
                return this.datapointsField;
            }
            set {
                this.datapointsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Geometry geo {
            get {
                return this.geoField;
            }
            set {
                this.geoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string instrument {
            get {
                return this.instrumentField;
            }
            set {
                this.instrumentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int res {
            get {
                return this.resField;
            }
            set {
                this.resField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string serialnumber {
            get {
                return this.serialnumberField;
            }
            set {
                this.serialnumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string specular {
            get {
                return this.specularField;
            }
            set {
                this.specularField = value;
            }
        }
    }
}
