namespace ValraLor.ResourceManagement.Service.APIService {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valralor.com/ResourceManagement/ApiCommandResult.x" +
        "sd")]
    public enum ReservationStatus {
        
        [System.Xml.Serialization.XmlEnumAttribute("Pending")]
        Pending,
        
        [System.Xml.Serialization.XmlEnumAttribute("Started")]
        Active,
        
        [System.Xml.Serialization.XmlEnumAttribute("In Use")]
        InUse,
        
        [System.Xml.Serialization.XmlEnumAttribute("Completed")]
        Complete,
        
        [System.Xml.Serialization.XmlEnumAttribute("Overtime")]
        Overtime,
    }
}
