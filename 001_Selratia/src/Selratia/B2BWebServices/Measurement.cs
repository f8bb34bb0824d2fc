namespace Selratia.B2BWebServices
{
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Measurement", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices")]
    public class Measurement : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private MeasurementConditions conditionsField;
        
        private SpectralPoint[] overwhiteField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MeasurementConditions conditions {
            get {
                return this.conditionsField;
            }
            set {
                this.conditionsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SpectralPoint[] overwhite {
            get {
                return this.overwhiteField;
            }
            set {
                this.overwhiteField = value;
            }
        }
    }
}
