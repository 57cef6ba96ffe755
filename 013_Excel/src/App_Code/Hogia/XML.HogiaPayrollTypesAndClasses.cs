namespace App_Code.Hogia {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.hogia.se/XMLSchemas/pa")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.hogia.se/XMLSchemas/pa", IsNullable = false)]
    public class Error {
        
        private string[] descriptionField;
        
        private string codeField;
        
        private string timestampField;
        
        private string generatedByField;
        
        private string sourceXmlField;
        
        private string versionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("description")]
        public string[] description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public string timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }
        
        /// <remarks/>
        public string generatedBy {
            get {
                return this.generatedByField;
            }
            set {
                this.generatedByField = value;
            }
        }
        
        /// <remarks/>
        public string sourceXml {
            get {
                return this.sourceXmlField;
            }
            set {
                this.sourceXmlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.hogia.se/XMLSchemas/pa")]
    public class PayTypeGeneratorTYPE {
        
        private string idField;
        
        private string nameField;
        
        private bool registerStartDateField;
        
        private bool registerStartDateFieldSpecified;
        
        private bool registerEndDateField;
        
        private bool registerEndDateFieldSpecified;
        
        private bool registerStartTimeField;
        
        private bool registerStartTimeFieldSpecified;
        
        private bool registerEndTimeField;
        
        private bool registerEndTimeFieldSpecified;
        
        private bool registerAccountField;
        
        private bool registerAccountFieldSpecified;
        
        private bool registerCostCentreField;
        
        private bool registerCostCentreFieldSpecified;
        
        private bool registerCostUnitField;
        
        private bool registerCostUnitFieldSpecified;
        
        private bool registerProjectField;
        
        private bool registerProjectFieldSpecified;
        
        private bool registerNoteField;
        
        private bool registerNoteFieldSpecified;
        
        private bool activeInPrePayrollSystemField;
        
        private bool activeInPrePayrollSystemFieldSpecified;
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public bool registerStartDate {
            get {
                return this.registerStartDateField;
            }
            set {
                this.registerStartDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerStartDateSpecified {
            get {
                return this.registerStartDateFieldSpecified;
            }
            set {
                this.registerStartDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerEndDate {
            get {
                return this.registerEndDateField;
            }
            set {
                this.registerEndDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerEndDateSpecified {
            get {
                return this.registerEndDateFieldSpecified;
            }
            set {
                this.registerEndDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerStartTime {
            get {
                return this.registerStartTimeField;
            }
            set {
                this.registerStartTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerStartTimeSpecified {
            get {
                return this.registerStartTimeFieldSpecified;
            }
            set {
                this.registerStartTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerEndTime {
            get {
                return this.registerEndTimeField;
            }
            set {
                this.registerEndTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerEndTimeSpecified {
            get {
                return this.registerEndTimeFieldSpecified;
            }
            set {
                this.registerEndTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerAccount {
            get {
                return this.registerAccountField;
            }
            set {
                this.registerAccountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerAccountSpecified {
            get {
                return this.registerAccountFieldSpecified;
            }
            set {
                this.registerAccountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerCostCentre {
            get {
                return this.registerCostCentreField;
            }
            set {
                this.registerCostCentreField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerCostCentreSpecified {
            get {
                return this.registerCostCentreFieldSpecified;
            }
            set {
                this.registerCostCentreFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerCostUnit {
            get {
                return this.registerCostUnitField;
            }
            set {
                this.registerCostUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerCostUnitSpecified {
            get {
                return this.registerCostUnitFieldSpecified;
            }
            set {
                this.registerCostUnitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerProject {
            get {
                return this.registerProjectField;
            }
            set {
                this.registerProjectField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerProjectSpecified {
            get {
                return this.registerProjectFieldSpecified;
            }
            set {
                this.registerProjectFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerNote {
            get {
                return this.registerNoteField;
            }
            set {
                this.registerNoteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerNoteSpecified {
            get {
                return this.registerNoteFieldSpecified;
            }
            set {
                this.registerNoteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool activeInPrePayrollSystem {
            get {
                return this.activeInPrePayrollSystemField;
            }
            set {
                this.activeInPrePayrollSystemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool activeInPrePayrollSystemSpecified {
            get {
                return this.activeInPrePayrollSystemFieldSpecified;
            }
            set {
                this.activeInPrePayrollSystemFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.hogia.se/XMLSchemas/pa")]
    public class PayTypeTYPE {
        
        private string idField;
        
        private string nameField;
        
        private string secondNameField;
        
        private string linkedPayTypeIdField;
        
        private bool registerDateField;
        
        private bool registerDateFieldSpecified;
        
        private bool registerAccountField;
        
        private bool registerAccountFieldSpecified;
        
        private bool registerCostCentreField;
        
        private bool registerCostCentreFieldSpecified;
        
        private bool registerCostUnitField;
        
        private bool registerCostUnitFieldSpecified;
        
        private bool registerProjectField;
        
        private bool registerProjectFieldSpecified;
        
        private bool registerQuantityField;
        
        private bool registerQuantityFieldSpecified;
        
        private object registerUnitPriceField;
        
        private bool registerAmountField;
        
        private bool registerAmountFieldSpecified;
        
        private bool registerNoteField;
        
        private bool registerNoteFieldSpecified;
        
        private object unitField;
        
        private bool activeInPrePayrollSystemField;
        
        private bool activeInPrePayrollSystemFieldSpecified;
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string secondName {
            get {
                return this.secondNameField;
            }
            set {
                this.secondNameField = value;
            }
        }
        
        /// <remarks/>
        public string linkedPayTypeId {
            get {
                return this.linkedPayTypeIdField;
            }
            set {
                this.linkedPayTypeIdField = value;
            }
        }
        
        /// <remarks/>
        public bool registerDate {
            get {
                return this.registerDateField;
            }
            set {
                this.registerDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerDateSpecified {
            get {
                return this.registerDateFieldSpecified;
            }
            set {
                this.registerDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerAccount {
            get {
                return this.registerAccountField;
            }
            set {
                this.registerAccountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerAccountSpecified {
            get {
                return this.registerAccountFieldSpecified;
            }
            set {
                this.registerAccountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerCostCentre {
            get {
                return this.registerCostCentreField;
            }
            set {
                this.registerCostCentreField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerCostCentreSpecified {
            get {
                return this.registerCostCentreFieldSpecified;
            }
            set {
                this.registerCostCentreFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerCostUnit {
            get {
                return this.registerCostUnitField;
            }
            set {
                this.registerCostUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerCostUnitSpecified {
            get {
                return this.registerCostUnitFieldSpecified;
            }
            set {
                this.registerCostUnitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerProject {
            get {
                return this.registerProjectField;
            }
            set {
                this.registerProjectField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerProjectSpecified {
            get {
                return this.registerProjectFieldSpecified;
            }
            set {
                this.registerProjectFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerQuantity {
            get {
                return this.registerQuantityField;
            }
            set {
                this.registerQuantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerQuantitySpecified {
            get {
                return this.registerQuantityFieldSpecified;
            }
            set {
                this.registerQuantityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public object registerUnitPrice {
            get {
                return this.registerUnitPriceField;
            }
            set {
                this.registerUnitPriceField = value;
            }
        }
        
        /// <remarks/>
        public bool registerAmount {
            get {
                return this.registerAmountField;
            }
            set {
                this.registerAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerAmountSpecified {
            get {
                return this.registerAmountFieldSpecified;
            }
            set {
                this.registerAmountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool registerNote {
            get {
                return this.registerNoteField;
            }
            set {
                this.registerNoteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool registerNoteSpecified {
            get {
                return this.registerNoteFieldSpecified;
            }
            set {
                this.registerNoteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public object unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        /// <remarks/>
        public bool activeInPrePayrollSystem {
            get {
                return this.activeInPrePayrollSystemField;
            }
            set {
                this.activeInPrePayrollSystemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool activeInPrePayrollSystemSpecified {
            get {
                return this.activeInPrePayrollSystemFieldSpecified;
            }
            set {
                this.activeInPrePayrollSystemFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.hogia.se/XMLSchemas/pa")]
    public class PayTypeInstructionTYPE {
        
        private string itemField;
        
        private ItemChoiceType itemElementNameField;
        
        private string payTypeCodeField;
        
        private string payTypeIdField;
        
        private decimal quantityField;
        
        private bool quantityFieldSpecified;
        
        private string unitField;
        
        private decimal priceField;
        
        private bool priceFieldSpecified;
        
        private decimal amountField;
        
        private bool amountFieldSpecified;
        
        private string periodStartDateField;
        
        private bool periodStartDateFieldSpecified;
        
        private string periodStartTimeField;
        
        private bool periodStartTimeFieldSpecified;
        
        private string periodEndDateField;
        
        private bool periodEndDateFieldSpecified;
        
        private string periodEndTimeField;
        
        private bool periodEndTimeFieldSpecified;
        
        private string actualStartDateField;
        
        private bool actualStartDateFieldSpecified;
        
        private string actualEndDateField;
        
        private bool actualEndDateFieldSpecified;
        
        private bool approvedField;
        
        private bool approvedFieldSpecified;
        
        private string accountField;
        
        private string costCentreField;
        
        private string costUnitField;
        
        private string projectField;
        
        private string codeDimension4Field;
        
        private string codeDimension5Field;
        
        private decimal extentField;
        
        private bool extentFieldSpecified;
        
        private string noteField;
        
        private string childNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("employmentId", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("personalIdentityNumber", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        /// <remarks/>
        public string payTypeCode {
            get {
                return this.payTypeCodeField;
            }
            set {
                this.payTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public string payTypeId {
            get {
                return this.payTypeIdField;
            }
            set {
                this.payTypeIdField = value;
            }
        }
        
        /// <remarks/>
        public decimal quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantitySpecified {
            get {
                return this.quantityFieldSpecified;
            }
            set {
                this.quantityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        /// <remarks/>
        public decimal price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool priceSpecified {
            get {
                return this.priceFieldSpecified;
            }
            set {
                this.priceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool amountSpecified {
            get {
                return this.amountFieldSpecified;
            }
            set {
                this.amountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string periodStartDate {
            get {
                return this.periodStartDateField;
            }
            set {
                this.periodStartDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool periodStartDateSpecified {
            get {
                return this.periodStartDateFieldSpecified;
            }
            set {
                this.periodStartDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string periodStartTime {
            get {
                return this.periodStartTimeField;
            }
            set {
                this.periodStartTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool periodStartTimeSpecified {
            get {
                return this.periodStartTimeFieldSpecified;
            }
            set {
                this.periodStartTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string periodEndDate {
            get {
                return this.periodEndDateField;
            }
            set {
                this.periodEndDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool periodEndDateSpecified {
            get {
                return this.periodEndDateFieldSpecified;
            }
            set {
                this.periodEndDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string periodEndTime {
            get {
                return this.periodEndTimeField;
            }
            set {
                this.periodEndTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool periodEndTimeSpecified {
            get {
                return this.periodEndTimeFieldSpecified;
            }
            set {
                this.periodEndTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string actualStartDate {
            get {
                return this.actualStartDateField;
            }
            set {
                this.actualStartDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool actualStartDateSpecified {
            get {
                return this.actualStartDateFieldSpecified;
            }
            set {
                this.actualStartDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string actualEndDate {
            get {
                return this.actualEndDateField;
            }
            set {
                this.actualEndDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool actualEndDateSpecified {
            get {
                return this.actualEndDateFieldSpecified;
            }
            set {
                this.actualEndDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool approved {
            get {
                return this.approvedField;
            }
            set {
                this.approvedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool approvedSpecified {
            get {
                return this.approvedFieldSpecified;
            }
            set {
                this.approvedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }
        
        /// <remarks/>
        public string costCentre {
            get {
                return this.costCentreField;
            }
            set {
                this.costCentreField = value;
            }
        }
        
        /// <remarks/>
        public string costUnit {
            get {
                return this.costUnitField;
            }
            set {
                this.costUnitField = value;
            }
        }
        
        /// <remarks/>
        public string project {
            get {
                return this.projectField;
            }
            set {
                this.projectField = value;
            }
        }
        
        /// <remarks/>
        public string codeDimension4 {
            get {
                return this.codeDimension4Field;
            }
            set {
                this.codeDimension4Field = value;
            }
        }
        
        /// <remarks/>
        public string codeDimension5 {
            get {
                return this.codeDimension5Field;
            }
            set {
                this.codeDimension5Field = value;
            }
        }
        
        /// <remarks/>
        public decimal extent {
            get {
                return this.extentField;
            }
            set {
                this.extentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool extentSpecified {
            get {
                return this.extentFieldSpecified;
            }
            set {
                this.extentFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        public string childName {
            get {
                return this.childNameField;
            }
            set {
                this.childNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.hogia.se/XMLSchemas/pa")]
    public class PayrollTransactionTYPE {
        
        private string employmentIdField;
        
        private string payTypeIdField;
        
        private decimal quantityField;
        
        private bool quantityFieldSpecified;
        
        private string unitField;
        
        private decimal priceField;
        
        private bool priceFieldSpecified;
        
        private decimal amountField;
        
        private bool amountFieldSpecified;
        
        private string currencyField;
        
        private string paymentDateField;
        
        private string payPeriodStartDateField;
        
        private string payPeriodEndDateField;
        
        private string periodStartDateField;
        
        private bool periodStartDateFieldSpecified;
        
        private string periodEndDateField;
        
        private bool periodEndDateFieldSpecified;
        
        private string accountField;
        
        private string costCentreField;
        
        private string costUnitField;
        
        private string projectField;
        
        private string codeDimension4Field;
        
        private string codeDimension5Field;
        
        private decimal extentField;
        
        private bool extentFieldSpecified;
        
        private string noteField;
        
        private string consecutiveNumberField;
        
        /// <remarks/>
        public string employmentId {
            get {
                return this.employmentIdField;
            }
            set {
                this.employmentIdField = value;
            }
        }
        
        /// <remarks/>
        public string payTypeId {
            get {
                return this.payTypeIdField;
            }
            set {
                this.payTypeIdField = value;
            }
        }
        
        /// <remarks/>
        public decimal quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantitySpecified {
            get {
                return this.quantityFieldSpecified;
            }
            set {
                this.quantityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        /// <remarks/>
        public decimal price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool priceSpecified {
            get {
                return this.priceFieldSpecified;
            }
            set {
                this.priceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool amountSpecified {
            get {
                return this.amountFieldSpecified;
            }
            set {
                this.amountFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }
        
        /// <remarks/>
        public string paymentDate {
            get {
                return this.paymentDateField;
            }
            set {
                this.paymentDateField = value;
            }
        }
        
        /// <remarks/>
        public string payPeriodStartDate {
            get {
                return this.payPeriodStartDateField;
            }
            set {
                this.payPeriodStartDateField = value;
            }
        }
        
        /// <remarks/>
        public string payPeriodEndDate {
            get {
                return this.payPeriodEndDateField;
            }
            set {
                this.payPeriodEndDateField = value;
            }
        }
        
        /// <remarks/>
        public string periodStartDate {
            get {
                return this.periodStartDateField;
            }
            set {
                this.periodStartDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool periodStartDateSpecified {
            get {
                return this.periodStartDateFieldSpecified;
            }
            set {
                this.periodStartDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string periodEndDate {
            get {
                return this.periodEndDateField;
            }
            set {
                this.periodEndDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool periodEndDateSpecified {
            get {
                return this.periodEndDateFieldSpecified;
            }
            set {
                this.periodEndDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }
        
        /// <remarks/>
        public string costCentre {
            get {
                return this.costCentreField;
            }
            set {
                this.costCentreField = value;
            }
        }
        
        /// <remarks/>
        public string costUnit {
            get {
                return this.costUnitField;
            }
            set {
                this.costUnitField = value;
            }
        }
        
        /// <remarks/>
        public string project {
            get {
                return this.projectField;
            }
            set {
                this.projectField = value;
            }
        }
        
        /// <remarks/>
        public string codeDimension4 {
            get {
                return this.codeDimension4Field;
            }
            set {
                this.codeDimension4Field = value;
            }
        }
        
        /// <remarks/>
        public string codeDimension5 {
            get {
                return this.codeDimension5Field;
            }
            set {
                this.codeDimension5Field = value;
            }
        }
        
        /// <remarks/>
        public decimal extent {
            get {
                return this.extentField;
            }
            set {
                this.extentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool extentSpecified {
            get {
                return this.extentFieldSpecified;
            }
            set {
                this.extentFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        public string consecutiveNumber {
            get {
                return this.consecutiveNumberField;
            }
            set {
                this.consecutiveNumberField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false, Namespace = "http://www.hogia.se/XMLSchemas/pa")]
    public enum ItemChoiceType {
        
        /// <remarks/>
        employmentId,
        
        /// <remarks/>
        personalIdentityNumber,
    }
}
