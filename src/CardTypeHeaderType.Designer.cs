namespace CardfileCE {
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Cardfile.xsd")]
    public enum CardTypeHeaderType {
        
        /// <remarks/>
        Note,
        
        /// <remarks/>
        Contact,
        
        /// <remarks/>
        Image,
    }
}
