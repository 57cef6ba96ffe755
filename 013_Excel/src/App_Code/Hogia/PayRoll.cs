namespace App_Code.Hogia {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.hogia.se/XMLSchemas/pa")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.hogia.se/XMLSchemas/pa", IsNullable=false)]
    public partial class PayRoll {
        
        private object[] itemsField;
        
        private string versionField;
        
        private bool isConvertMessageField;
        
        private bool isConvertMessageFieldSpecified;
        
        [System.Xml.Serialization.XmlElement("PayTypeGenerator", typeof(PayTypeGeneratorTYPE))]
        [System.Xml.Serialization.XmlElement("FileInfo", typeof(PayRollFileInfo))]
        [System.Xml.Serialization.XmlElement("PayRollTransaction", typeof(PayrollTransactionTYPE))]
        [System.Xml.Serialization.XmlElement("PayTypeInstruction", typeof(PayTypeInstructionTYPE))]
        [System.Xml.Serialization.XmlElement("PayType", typeof(PayTypeTYPE))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isConvertMessage {
            get {
                return this.isConvertMessageField;
            }
            set {
                this.isConvertMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isConvertMessageSpecified {
            get {
                return this.isConvertMessageFieldSpecified;
            }
            set {
                this.isConvertMessageFieldSpecified = value;
            }
        }
    }
}
