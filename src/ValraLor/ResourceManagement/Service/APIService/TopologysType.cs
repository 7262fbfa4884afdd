namespace ValraLor.ResourceManagement.Service.APIService {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.valralor.com/ResourceManagement/ApiCommandResult.xsd")]
    public enum TopologysType {
        
        Regular,
        
        Build,
    }
}
