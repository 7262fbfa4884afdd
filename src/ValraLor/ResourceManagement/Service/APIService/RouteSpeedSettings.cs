namespace ValraLor.ResourceManagement.Service.APIService {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.valralor.com/ResourceManagement/ApiCommandResult.xsd")]
    public enum RouteSpeedSettings {
        
        Any,
        
        HardSet = 1,
        
        AutoNegotiation = 2,

        Default = 3,

        None = 4
    }
}
