namespace App_Code.Hogia {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.hogia.se/XMLSchemas/pa")]
    public partial class PayRollFileInfo {
        
        private string companyNameField;
        
        private string corporateIdentityField;
        
        private string softwareProductField;
        
        private decimal softwareVersionField;
        
        private bool softwareVersionFieldSpecified;
        
        private string createdByField;
        
        private string createdDateField;
        
        private bool createdDateFieldSpecified;
        
        private string createdTimeField;

        private string messageField;
        
        public string companyName {
            get {
                return this.companyNameField;
            }
            set {
                this.companyNameField = value;
            }
        }
        
        public string corporateIdentity {
            get {
                return this.corporateIdentityField;
            }
            set {
                this.corporateIdentityField = value;
            }
        }
        
        public string softwareProduct {
            get {
                return this.softwareProductField;
            }
            set {
                this.softwareProductField = value;
            }
        }
        
        public decimal softwareVersion {
            get {
                return this.softwareVersionField;
            }
            set {
                this.softwareVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool softwareVersionSpecified {
            get {
                return this.softwareVersionFieldSpecified;
            }
            set {
                this.softwareVersionFieldSpecified = value;
            }
        }
        
        public string createdBy {
            get {
                return this.createdByField;
            }
            set {
                this.createdByField = value;
            }
        }
        
        public string createdDate {
            get {
                return this.createdDateField;
            }
            set {
                this.createdDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool createdDateSpecified {
            get {
                return this.createdDateFieldSpecified;
            }
            set {
                this.createdDateFieldSpecified = value;
            }
        }
        
        public string createdTime {
            get {
                return this.createdTimeField;
            }
            set {
                this.createdTimeField = value;
            }
        }
        
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
}
