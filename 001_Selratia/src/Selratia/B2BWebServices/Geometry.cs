namespace Selratia.B2BWebServices {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Geometry", Namespace="http://schemas.datacontract.org/2004/07/Selratia.B2BWebServices")]
    public enum Geometry : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        D8 = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        G450 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        D8SciSce = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        G00 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        D0 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Transmission = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ma3Circular = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ma4Circular = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ma5Planar = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ma6Planar = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Any = 10,
    }
}
