namespace Resto.Front.Api.ManzanaPlugin.ManzanaService {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class ExtendedAttribute_Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string keyField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
                this.RaisePropertyChanged("Key");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class MoneyResponseBase : ResponseBase {
        
        private decimal cardBalanceField;
        
        private bool cardBalanceFieldSpecified;
        
        private decimal cardNormalBalanceField;
        
        private bool cardNormalBalanceFieldSpecified;
        
        private decimal cardStatusBalanceField;
        
        private bool cardStatusBalanceFieldSpecified;
        
        private decimal cardActiveBalanceField;
        
        private bool cardActiveBalanceFieldSpecified;
        
        private decimal cardNormalActiveBalanceField;
        
        private bool cardNormalActiveBalanceFieldSpecified;
        
        private decimal cardStatusActiveBalanceField;
        
        private bool cardStatusActiveBalanceFieldSpecified;
        
        private decimal cardWriteoffBonusField;
        
        private bool cardWriteoffBonusFieldSpecified;
        
        private decimal chargedBonusField;
        
        private bool chargedBonusFieldSpecified;
        
        private decimal activeChargedBonusField;
        
        private bool activeChargedBonusFieldSpecified;
        
        private decimal chargedStatusBonusField;
        
        private bool chargedStatusBonusFieldSpecified;
        
        private decimal activeChargedStatusBonusField;
        
        private bool activeChargedStatusBonusFieldSpecified;
        
        private decimal writeoffBonusField;
        
        private bool writeoffBonusFieldSpecified;
        
        private decimal writeoffStatusBonusField;
        
        private bool writeoffStatusBonusFieldSpecified;
        
        private decimal cardMoneyDebetField;
        
        private bool cardMoneyDebetFieldSpecified;
        
        private decimal cardMoneyCreditField;
        
        private bool cardMoneyCreditFieldSpecified;
        
        private decimal cardMoneyBalanceField;
        
        private bool cardMoneyBalanceFieldSpecified;
        
        private decimal masterAccountMoneyDebetField;
        
        private bool masterAccountMoneyDebetFieldSpecified;
        
        private decimal masterAccountMoneyCreditField;
        
        private bool masterAccountMoneyCreditFieldSpecified;
        
        private decimal masterAccountMoneyBalanceField;
        
        private bool masterAccountMoneyBalanceFieldSpecified;
        
        private string cashierMessageField;
        
        private string cashierMessage2Field;
        
        private string chequeMessageField;
        
        private string chequeMessage2Field;
        
        private string personalMessageField;
        
        private string personalMessage2Field;
        
        private InstantCoupon_Type[] instantCouponsField;
        
        private ExtendedAttribute_Type[] extendedAttributeField;
        
        private decimal fullMoneyBalanceField;
        
        private bool fullMoneyBalanceFieldSpecified;
        
        private decimal contactMoneyDebetField;
        
        private bool contactMoneyDebetFieldSpecified;
        
        private decimal contactMoneyCreditField;
        
        private bool contactMoneyCreditFieldSpecified;
        
        private decimal contactMoneyBalanceField;
        
        private bool contactMoneyBalanceFieldSpecified;
        
        private decimal availableMoneyField;
        
        private bool availableMoneyFieldSpecified;
        
        private string numberField;
        
        private Card_Type[] cardField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal CardBalance {
            get {
                return this.cardBalanceField;
            }
            set {
                this.cardBalanceField = value;
                this.RaisePropertyChanged("CardBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardBalanceSpecified {
            get {
                return this.cardBalanceFieldSpecified;
            }
            set {
                this.cardBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal CardNormalBalance {
            get {
                return this.cardNormalBalanceField;
            }
            set {
                this.cardNormalBalanceField = value;
                this.RaisePropertyChanged("CardNormalBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardNormalBalanceSpecified {
            get {
                return this.cardNormalBalanceFieldSpecified;
            }
            set {
                this.cardNormalBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardNormalBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal CardStatusBalance {
            get {
                return this.cardStatusBalanceField;
            }
            set {
                this.cardStatusBalanceField = value;
                this.RaisePropertyChanged("CardStatusBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardStatusBalanceSpecified {
            get {
                return this.cardStatusBalanceFieldSpecified;
            }
            set {
                this.cardStatusBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardStatusBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal CardActiveBalance {
            get {
                return this.cardActiveBalanceField;
            }
            set {
                this.cardActiveBalanceField = value;
                this.RaisePropertyChanged("CardActiveBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardActiveBalanceSpecified {
            get {
                return this.cardActiveBalanceFieldSpecified;
            }
            set {
                this.cardActiveBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardActiveBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal CardNormalActiveBalance {
            get {
                return this.cardNormalActiveBalanceField;
            }
            set {
                this.cardNormalActiveBalanceField = value;
                this.RaisePropertyChanged("CardNormalActiveBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardNormalActiveBalanceSpecified {
            get {
                return this.cardNormalActiveBalanceFieldSpecified;
            }
            set {
                this.cardNormalActiveBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardNormalActiveBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal CardStatusActiveBalance {
            get {
                return this.cardStatusActiveBalanceField;
            }
            set {
                this.cardStatusActiveBalanceField = value;
                this.RaisePropertyChanged("CardStatusActiveBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardStatusActiveBalanceSpecified {
            get {
                return this.cardStatusActiveBalanceFieldSpecified;
            }
            set {
                this.cardStatusActiveBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardStatusActiveBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal CardWriteoffBonus {
            get {
                return this.cardWriteoffBonusField;
            }
            set {
                this.cardWriteoffBonusField = value;
                this.RaisePropertyChanged("CardWriteoffBonus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardWriteoffBonusSpecified {
            get {
                return this.cardWriteoffBonusFieldSpecified;
            }
            set {
                this.cardWriteoffBonusFieldSpecified = value;
                this.RaisePropertyChanged("CardWriteoffBonusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal ChargedBonus {
            get {
                return this.chargedBonusField;
            }
            set {
                this.chargedBonusField = value;
                this.RaisePropertyChanged("ChargedBonus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChargedBonusSpecified {
            get {
                return this.chargedBonusFieldSpecified;
            }
            set {
                this.chargedBonusFieldSpecified = value;
                this.RaisePropertyChanged("ChargedBonusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal ActiveChargedBonus {
            get {
                return this.activeChargedBonusField;
            }
            set {
                this.activeChargedBonusField = value;
                this.RaisePropertyChanged("ActiveChargedBonus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActiveChargedBonusSpecified {
            get {
                return this.activeChargedBonusFieldSpecified;
            }
            set {
                this.activeChargedBonusFieldSpecified = value;
                this.RaisePropertyChanged("ActiveChargedBonusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal ChargedStatusBonus {
            get {
                return this.chargedStatusBonusField;
            }
            set {
                this.chargedStatusBonusField = value;
                this.RaisePropertyChanged("ChargedStatusBonus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChargedStatusBonusSpecified {
            get {
                return this.chargedStatusBonusFieldSpecified;
            }
            set {
                this.chargedStatusBonusFieldSpecified = value;
                this.RaisePropertyChanged("ChargedStatusBonusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public decimal ActiveChargedStatusBonus {
            get {
                return this.activeChargedStatusBonusField;
            }
            set {
                this.activeChargedStatusBonusField = value;
                this.RaisePropertyChanged("ActiveChargedStatusBonus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActiveChargedStatusBonusSpecified {
            get {
                return this.activeChargedStatusBonusFieldSpecified;
            }
            set {
                this.activeChargedStatusBonusFieldSpecified = value;
                this.RaisePropertyChanged("ActiveChargedStatusBonusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal WriteoffBonus {
            get {
                return this.writeoffBonusField;
            }
            set {
                this.writeoffBonusField = value;
                this.RaisePropertyChanged("WriteoffBonus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WriteoffBonusSpecified {
            get {
                return this.writeoffBonusFieldSpecified;
            }
            set {
                this.writeoffBonusFieldSpecified = value;
                this.RaisePropertyChanged("WriteoffBonusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal WriteoffStatusBonus {
            get {
                return this.writeoffStatusBonusField;
            }
            set {
                this.writeoffStatusBonusField = value;
                this.RaisePropertyChanged("WriteoffStatusBonus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WriteoffStatusBonusSpecified {
            get {
                return this.writeoffStatusBonusFieldSpecified;
            }
            set {
                this.writeoffStatusBonusFieldSpecified = value;
                this.RaisePropertyChanged("WriteoffStatusBonusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public decimal CardMoneyDebet {
            get {
                return this.cardMoneyDebetField;
            }
            set {
                this.cardMoneyDebetField = value;
                this.RaisePropertyChanged("CardMoneyDebet");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardMoneyDebetSpecified {
            get {
                return this.cardMoneyDebetFieldSpecified;
            }
            set {
                this.cardMoneyDebetFieldSpecified = value;
                this.RaisePropertyChanged("CardMoneyDebetSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal CardMoneyCredit {
            get {
                return this.cardMoneyCreditField;
            }
            set {
                this.cardMoneyCreditField = value;
                this.RaisePropertyChanged("CardMoneyCredit");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardMoneyCreditSpecified {
            get {
                return this.cardMoneyCreditFieldSpecified;
            }
            set {
                this.cardMoneyCreditFieldSpecified = value;
                this.RaisePropertyChanged("CardMoneyCreditSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public decimal CardMoneyBalance {
            get {
                return this.cardMoneyBalanceField;
            }
            set {
                this.cardMoneyBalanceField = value;
                this.RaisePropertyChanged("CardMoneyBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardMoneyBalanceSpecified {
            get {
                return this.cardMoneyBalanceFieldSpecified;
            }
            set {
                this.cardMoneyBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardMoneyBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public decimal MasterAccountMoneyDebet {
            get {
                return this.masterAccountMoneyDebetField;
            }
            set {
                this.masterAccountMoneyDebetField = value;
                this.RaisePropertyChanged("MasterAccountMoneyDebet");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MasterAccountMoneyDebetSpecified {
            get {
                return this.masterAccountMoneyDebetFieldSpecified;
            }
            set {
                this.masterAccountMoneyDebetFieldSpecified = value;
                this.RaisePropertyChanged("MasterAccountMoneyDebetSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public decimal MasterAccountMoneyCredit {
            get {
                return this.masterAccountMoneyCreditField;
            }
            set {
                this.masterAccountMoneyCreditField = value;
                this.RaisePropertyChanged("MasterAccountMoneyCredit");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MasterAccountMoneyCreditSpecified {
            get {
                return this.masterAccountMoneyCreditFieldSpecified;
            }
            set {
                this.masterAccountMoneyCreditFieldSpecified = value;
                this.RaisePropertyChanged("MasterAccountMoneyCreditSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public decimal MasterAccountMoneyBalance {
            get {
                return this.masterAccountMoneyBalanceField;
            }
            set {
                this.masterAccountMoneyBalanceField = value;
                this.RaisePropertyChanged("MasterAccountMoneyBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MasterAccountMoneyBalanceSpecified {
            get {
                return this.masterAccountMoneyBalanceFieldSpecified;
            }
            set {
                this.masterAccountMoneyBalanceFieldSpecified = value;
                this.RaisePropertyChanged("MasterAccountMoneyBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string CashierMessage {
            get {
                return this.cashierMessageField;
            }
            set {
                this.cashierMessageField = value;
                this.RaisePropertyChanged("CashierMessage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string CashierMessage2 {
            get {
                return this.cashierMessage2Field;
            }
            set {
                this.cashierMessage2Field = value;
                this.RaisePropertyChanged("CashierMessage2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string ChequeMessage {
            get {
                return this.chequeMessageField;
            }
            set {
                this.chequeMessageField = value;
                this.RaisePropertyChanged("ChequeMessage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string ChequeMessage2 {
            get {
                return this.chequeMessage2Field;
            }
            set {
                this.chequeMessage2Field = value;
                this.RaisePropertyChanged("ChequeMessage2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string PersonalMessage {
            get {
                return this.personalMessageField;
            }
            set {
                this.personalMessageField = value;
                this.RaisePropertyChanged("PersonalMessage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string PersonalMessage2 {
            get {
                return this.personalMessage2Field;
            }
            set {
                this.personalMessage2Field = value;
                this.RaisePropertyChanged("PersonalMessage2");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=25)]
        [System.Xml.Serialization.XmlArrayItemAttribute("InstantCoupon", IsNullable=false)]
        public InstantCoupon_Type[] InstantCoupons {
            get {
                return this.instantCouponsField;
            }
            set {
                this.instantCouponsField = value;
                this.RaisePropertyChanged("InstantCoupons");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ExtendedAttribute", Order=26)]
        public ExtendedAttribute_Type[] ExtendedAttribute {
            get {
                return this.extendedAttributeField;
            }
            set {
                this.extendedAttributeField = value;
                this.RaisePropertyChanged("ExtendedAttribute");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public decimal FullMoneyBalance {
            get {
                return this.fullMoneyBalanceField;
            }
            set {
                this.fullMoneyBalanceField = value;
                this.RaisePropertyChanged("FullMoneyBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FullMoneyBalanceSpecified {
            get {
                return this.fullMoneyBalanceFieldSpecified;
            }
            set {
                this.fullMoneyBalanceFieldSpecified = value;
                this.RaisePropertyChanged("FullMoneyBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public decimal ContactMoneyDebet {
            get {
                return this.contactMoneyDebetField;
            }
            set {
                this.contactMoneyDebetField = value;
                this.RaisePropertyChanged("ContactMoneyDebet");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContactMoneyDebetSpecified {
            get {
                return this.contactMoneyDebetFieldSpecified;
            }
            set {
                this.contactMoneyDebetFieldSpecified = value;
                this.RaisePropertyChanged("ContactMoneyDebetSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public decimal ContactMoneyCredit {
            get {
                return this.contactMoneyCreditField;
            }
            set {
                this.contactMoneyCreditField = value;
                this.RaisePropertyChanged("ContactMoneyCredit");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContactMoneyCreditSpecified {
            get {
                return this.contactMoneyCreditFieldSpecified;
            }
            set {
                this.contactMoneyCreditFieldSpecified = value;
                this.RaisePropertyChanged("ContactMoneyCreditSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public decimal ContactMoneyBalance {
            get {
                return this.contactMoneyBalanceField;
            }
            set {
                this.contactMoneyBalanceField = value;
                this.RaisePropertyChanged("ContactMoneyBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContactMoneyBalanceSpecified {
            get {
                return this.contactMoneyBalanceFieldSpecified;
            }
            set {
                this.contactMoneyBalanceFieldSpecified = value;
                this.RaisePropertyChanged("ContactMoneyBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public decimal AvailableMoney {
            get {
                return this.availableMoneyField;
            }
            set {
                this.availableMoneyField = value;
                this.RaisePropertyChanged("AvailableMoney");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailableMoneySpecified {
            get {
                return this.availableMoneyFieldSpecified;
            }
            set {
                this.availableMoneyFieldSpecified = value;
                this.RaisePropertyChanged("AvailableMoneySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
                this.RaisePropertyChanged("Number");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Card", Order=33)]
        public Card_Type[] Card {
            get {
                return this.cardField;
            }
            set {
                this.cardField = value;
                this.RaisePropertyChanged("Card");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class Card_Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string itemField;
        
        private ItemChoiceType itemElementNameField;
        
        private string cardNumber2Field;
        
        private BonusType_Type bonusTypeField;
        
        private bool bonusTypeFieldSpecified;
        
        private decimal discountField;
        
        private bool discountFieldSpecified;
        
        private Status_Type statusField;
        
        private bool statusFieldSpecified;
        
        private CollaborationType_Type collaborationTypeField;
        
        private bool collaborationTypeFieldSpecified;
        
        private string cardTypeIDField;
        
        private string cardCurrentLevelField;
        
        private string cardPreviousLevelField;
        
        private ExtendedAttribute_Type[] extendedAttributeField;
        
        private decimal cardBalanceField;
        
        private bool cardBalanceFieldSpecified;
        
        private decimal cardActiveBalanceField;
        
        private bool cardActiveBalanceFieldSpecified;
        
        private decimal cardMoneyDebetField;
        
        private bool cardMoneyDebetFieldSpecified;
        
        private decimal cardMoneyCreditField;
        
        private bool cardMoneyCreditFieldSpecified;
        
        private decimal cardMoneyBalanceField;
        
        private bool cardMoneyBalanceFieldSpecified;
        
        private string codeWordField;
        
        private System.DateTime expiryDateField;
        
        private bool expiryDateFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("CardNumber", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("IDEmissionTask", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Track2", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Tracks", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
                this.RaisePropertyChanged("ItemElementName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string CardNumber2 {
            get {
                return this.cardNumber2Field;
            }
            set {
                this.cardNumber2Field = value;
                this.RaisePropertyChanged("CardNumber2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BonusType_Type BonusType {
            get {
                return this.bonusTypeField;
            }
            set {
                this.bonusTypeField = value;
                this.RaisePropertyChanged("BonusType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BonusTypeSpecified {
            get {
                return this.bonusTypeFieldSpecified;
            }
            set {
                this.bonusTypeFieldSpecified = value;
                this.RaisePropertyChanged("BonusTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal Discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
                this.RaisePropertyChanged("Discount");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DiscountSpecified {
            get {
                return this.discountFieldSpecified;
            }
            set {
                this.discountFieldSpecified = value;
                this.RaisePropertyChanged("DiscountSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Status_Type Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
                this.RaisePropertyChanged("StatusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public CollaborationType_Type CollaborationType {
            get {
                return this.collaborationTypeField;
            }
            set {
                this.collaborationTypeField = value;
                this.RaisePropertyChanged("CollaborationType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollaborationTypeSpecified {
            get {
                return this.collaborationTypeFieldSpecified;
            }
            set {
                this.collaborationTypeFieldSpecified = value;
                this.RaisePropertyChanged("CollaborationTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string CardTypeID {
            get {
                return this.cardTypeIDField;
            }
            set {
                this.cardTypeIDField = value;
                this.RaisePropertyChanged("CardTypeID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string CardCurrentLevel {
            get {
                return this.cardCurrentLevelField;
            }
            set {
                this.cardCurrentLevelField = value;
                this.RaisePropertyChanged("CardCurrentLevel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string CardPreviousLevel {
            get {
                return this.cardPreviousLevelField;
            }
            set {
                this.cardPreviousLevelField = value;
                this.RaisePropertyChanged("CardPreviousLevel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ExtendedAttribute", Order=10)]
        public ExtendedAttribute_Type[] ExtendedAttribute {
            get {
                return this.extendedAttributeField;
            }
            set {
                this.extendedAttributeField = value;
                this.RaisePropertyChanged("ExtendedAttribute");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal CardBalance {
            get {
                return this.cardBalanceField;
            }
            set {
                this.cardBalanceField = value;
                this.RaisePropertyChanged("CardBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardBalanceSpecified {
            get {
                return this.cardBalanceFieldSpecified;
            }
            set {
                this.cardBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal CardActiveBalance {
            get {
                return this.cardActiveBalanceField;
            }
            set {
                this.cardActiveBalanceField = value;
                this.RaisePropertyChanged("CardActiveBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardActiveBalanceSpecified {
            get {
                return this.cardActiveBalanceFieldSpecified;
            }
            set {
                this.cardActiveBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardActiveBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public decimal CardMoneyDebet {
            get {
                return this.cardMoneyDebetField;
            }
            set {
                this.cardMoneyDebetField = value;
                this.RaisePropertyChanged("CardMoneyDebet");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardMoneyDebetSpecified {
            get {
                return this.cardMoneyDebetFieldSpecified;
            }
            set {
                this.cardMoneyDebetFieldSpecified = value;
                this.RaisePropertyChanged("CardMoneyDebetSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal CardMoneyCredit {
            get {
                return this.cardMoneyCreditField;
            }
            set {
                this.cardMoneyCreditField = value;
                this.RaisePropertyChanged("CardMoneyCredit");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardMoneyCreditSpecified {
            get {
                return this.cardMoneyCreditFieldSpecified;
            }
            set {
                this.cardMoneyCreditFieldSpecified = value;
                this.RaisePropertyChanged("CardMoneyCreditSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public decimal CardMoneyBalance {
            get {
                return this.cardMoneyBalanceField;
            }
            set {
                this.cardMoneyBalanceField = value;
                this.RaisePropertyChanged("CardMoneyBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardMoneyBalanceSpecified {
            get {
                return this.cardMoneyBalanceFieldSpecified;
            }
            set {
                this.cardMoneyBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardMoneyBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string CodeWord {
            get {
                return this.codeWordField;
            }
            set {
                this.codeWordField = value;
                this.RaisePropertyChanged("CodeWord");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public System.DateTime ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
                this.RaisePropertyChanged("ExpiryDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpiryDateSpecified {
            get {
                return this.expiryDateFieldSpecified;
            }
            set {
                this.expiryDateFieldSpecified = value;
                this.RaisePropertyChanged("ExpiryDateSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChequeResponseBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BalanceResponseBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyResponseBase))]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class ResponseBase : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string transactionIDField;
        
        private string requestIDField;
        
        private System.DateTime processedField;
        
        private string returnCodeField;
        
        private string messageField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string TransactionID {
            get {
                return this.transactionIDField;
            }
            set {
                this.transactionIDField = value;
                this.RaisePropertyChanged("TransactionID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                this.RaisePropertyChanged("RequestID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime Processed {
            get {
                return this.processedField;
            }
            set {
                this.processedField = value;
                this.RaisePropertyChanged("Processed");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
                this.RaisePropertyChanged("ReturnCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChequeResponseBase))]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class BalanceResponseBase : ResponseBase {
        
        private decimal cardBalanceField;
        
        private bool cardBalanceFieldSpecified;
        
        private decimal cardActiveBalanceField;
        
        private bool cardActiveBalanceFieldSpecified;
        
        private string cashierMessageField;
        
        private string personalMessageField;
        
        private string fullNameField;
        
        private string contactIDField;
        
        private Card_Type cardField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal CardBalance {
            get {
                return this.cardBalanceField;
            }
            set {
                this.cardBalanceField = value;
                this.RaisePropertyChanged("CardBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardBalanceSpecified {
            get {
                return this.cardBalanceFieldSpecified;
            }
            set {
                this.cardBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal CardActiveBalance {
            get {
                return this.cardActiveBalanceField;
            }
            set {
                this.cardActiveBalanceField = value;
                this.RaisePropertyChanged("CardActiveBalance");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CardActiveBalanceSpecified {
            get {
                return this.cardActiveBalanceFieldSpecified;
            }
            set {
                this.cardActiveBalanceFieldSpecified = value;
                this.RaisePropertyChanged("CardActiveBalanceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string CashierMessage {
            get {
                return this.cashierMessageField;
            }
            set {
                this.cashierMessageField = value;
                this.RaisePropertyChanged("CashierMessage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string PersonalMessage {
            get {
                return this.personalMessageField;
            }
            set {
                this.personalMessageField = value;
                this.RaisePropertyChanged("PersonalMessage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string FullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
                this.RaisePropertyChanged("FullName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ContactID {
            get {
                return this.contactIDField;
            }
            set {
                this.contactIDField = value;
                this.RaisePropertyChanged("ContactID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public Card_Type Card {
            get {
                return this.cardField;
            }
            set {
                this.cardField = value;
                this.RaisePropertyChanged("Card");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class ChequeResponseBase : BalanceResponseBase {
        
        private decimal summField;
        
        private bool summFieldSpecified;
        
        private decimal discountField;
        
        private bool discountFieldSpecified;
        
        private decimal summDiscountedField;
        
        private bool summDiscountedFieldSpecified;
        
        private decimal availablePaymentField;
        
        private bool availablePaymentFieldSpecified;
        
        private Coupon_Type[] couponsField;
        
        private string personalOfferField;
        
        private ChequeItem_Type[] itemField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal Summ {
            get {
                return this.summField;
            }
            set {
                this.summField = value;
                this.RaisePropertyChanged("Summ");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SummSpecified {
            get {
                return this.summFieldSpecified;
            }
            set {
                this.summFieldSpecified = value;
                this.RaisePropertyChanged("SummSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal Discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
                this.RaisePropertyChanged("Discount");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DiscountSpecified {
            get {
                return this.discountFieldSpecified;
            }
            set {
                this.discountFieldSpecified = value;
                this.RaisePropertyChanged("DiscountSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal SummDiscounted {
            get {
                return this.summDiscountedField;
            }
            set {
                this.summDiscountedField = value;
                this.RaisePropertyChanged("SummDiscounted");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SummDiscountedSpecified {
            get {
                return this.summDiscountedFieldSpecified;
            }
            set {
                this.summDiscountedFieldSpecified = value;
                this.RaisePropertyChanged("SummDiscountedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal AvailablePayment {
            get {
                return this.availablePaymentField;
            }
            set {
                this.availablePaymentField = value;
                this.RaisePropertyChanged("AvailablePayment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailablePaymentSpecified {
            get {
                return this.availablePaymentFieldSpecified;
            }
            set {
                this.availablePaymentFieldSpecified = value;
                this.RaisePropertyChanged("AvailablePaymentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Coupon", IsNullable=false)]
        public Coupon_Type[] Coupons {
            get {
                return this.couponsField;
            }
            set {
                this.couponsField = value;
                this.RaisePropertyChanged("Coupons");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string PersonalOffer {
            get {
                return this.personalOfferField;
            }
            set {
                this.personalOfferField = value;
                this.RaisePropertyChanged("PersonalOffer");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Item", Order=6)]
        public ChequeItem_Type[] Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChequeRequestBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BalanceRequestBase))]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class RequestBase : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string requestIDField;
        
        private System.DateTime dateTimeField;
        
        private string organizationField;
        
        private string businessUnitField;
        
        private string pOSField;
        
        private Card_Type cardField;
        
        private MobilePhone_Type mobilePhoneField;
        
        private int timeoutField;
        
        private bool timeoutFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                this.RaisePropertyChanged("RequestID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
                this.RaisePropertyChanged("DateTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Organization {
            get {
                return this.organizationField;
            }
            set {
                this.organizationField = value;
                this.RaisePropertyChanged("Organization");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string BusinessUnit {
            get {
                return this.businessUnitField;
            }
            set {
                this.businessUnitField = value;
                this.RaisePropertyChanged("BusinessUnit");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string POS {
            get {
                return this.pOSField;
            }
            set {
                this.pOSField = value;
                this.RaisePropertyChanged("POS");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Card_Type Card {
            get {
                return this.cardField;
            }
            set {
                this.cardField = value;
                this.RaisePropertyChanged("Card");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public MobilePhone_Type MobilePhone {
            get {
                return this.mobilePhoneField;
            }
            set {
                this.mobilePhoneField = value;
                this.RaisePropertyChanged("MobilePhone");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int Timeout {
            get {
                return this.timeoutField;
            }
            set {
                this.timeoutField = value;
                this.RaisePropertyChanged("Timeout");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeoutSpecified {
            get {
                return this.timeoutFieldSpecified;
            }
            set {
                this.timeoutFieldSpecified = value;
                this.RaisePropertyChanged("TimeoutSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class BalanceRequestBase : RequestBase {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class ChequeRequestBase : RequestBase {
        
        private string numberField;
        
        private OperationType_Type operationTypeField;
        
        private decimal summField;
        
        private bool summFieldSpecified;
        
        private decimal discountField;
        
        private bool discountFieldSpecified;
        
        private decimal summDiscountedField;
        
        private bool summDiscountedFieldSpecified;
        
        private decimal paidByBonusField;
        
        private bool paidByBonusFieldSpecified;
        
        private decimal paidByMoneyField;
        
        private bool paidByMoneyFieldSpecified;
        
        private decimal paidByStatusBonusField;
        
        private bool paidByStatusBonusFieldSpecified;
        
        private Coupon_Type[] couponsField;
        
        private ChequeItem_Type[] itemField;
        
        private ChequeType_Type chequeTypeField;
        
        private bool chequeTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
                this.RaisePropertyChanged("Number");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public OperationType_Type OperationType {
            get {
                return this.operationTypeField;
            }
            set {
                this.operationTypeField = value;
                this.RaisePropertyChanged("OperationType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal Summ {
            get {
                return this.summField;
            }
            set {
                this.summField = value;
                this.RaisePropertyChanged("Summ");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SummSpecified {
            get {
                return this.summFieldSpecified;
            }
            set {
                this.summFieldSpecified = value;
                this.RaisePropertyChanged("SummSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal Discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
                this.RaisePropertyChanged("Discount");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DiscountSpecified {
            get {
                return this.discountFieldSpecified;
            }
            set {
                this.discountFieldSpecified = value;
                this.RaisePropertyChanged("DiscountSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal SummDiscounted {
            get {
                return this.summDiscountedField;
            }
            set {
                this.summDiscountedField = value;
                this.RaisePropertyChanged("SummDiscounted");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SummDiscountedSpecified {
            get {
                return this.summDiscountedFieldSpecified;
            }
            set {
                this.summDiscountedFieldSpecified = value;
                this.RaisePropertyChanged("SummDiscountedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal PaidByBonus {
            get {
                return this.paidByBonusField;
            }
            set {
                this.paidByBonusField = value;
                this.RaisePropertyChanged("PaidByBonus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaidByBonusSpecified {
            get {
                return this.paidByBonusFieldSpecified;
            }
            set {
                this.paidByBonusFieldSpecified = value;
                this.RaisePropertyChanged("PaidByBonusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal PaidByMoney {
            get {
                return this.paidByMoneyField;
            }
            set {
                this.paidByMoneyField = value;
                this.RaisePropertyChanged("PaidByMoney");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaidByMoneySpecified {
            get {
                return this.paidByMoneyFieldSpecified;
            }
            set {
                this.paidByMoneyFieldSpecified = value;
                this.RaisePropertyChanged("PaidByMoneySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal PaidByStatusBonus {
            get {
                return this.paidByStatusBonusField;
            }
            set {
                this.paidByStatusBonusField = value;
                this.RaisePropertyChanged("PaidByStatusBonus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaidByStatusBonusSpecified {
            get {
                return this.paidByStatusBonusFieldSpecified;
            }
            set {
                this.paidByStatusBonusFieldSpecified = value;
                this.RaisePropertyChanged("PaidByStatusBonusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Coupon", IsNullable=false)]
        public Coupon_Type[] Coupons {
            get {
                return this.couponsField;
            }
            set {
                this.couponsField = value;
                this.RaisePropertyChanged("Coupons");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Item", Order=9)]
        public ChequeItem_Type[] Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ChequeType_Type ChequeType {
            get {
                return this.chequeTypeField;
            }
            set {
                this.chequeTypeField = value;
                this.RaisePropertyChanged("ChequeType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChequeTypeSpecified {
            get {
                return this.chequeTypeFieldSpecified;
            }
            set {
                this.chequeTypeFieldSpecified = value;
                this.RaisePropertyChanged("ChequeTypeSpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class ChequeItem_Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string positionNumberField;
        
        private string articleField;
        
        private string articleNameField;
        
        private decimal priceField;
        
        private bool priceFieldSpecified;
        
        private decimal quantityField;
        
        private decimal summField;
        
        private bool summFieldSpecified;
        
        private decimal discountField;
        
        private bool discountFieldSpecified;
        
        private decimal summDiscountedField;
        
        private bool summDiscountedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string PositionNumber {
            get {
                return this.positionNumberField;
            }
            set {
                this.positionNumberField = value;
                this.RaisePropertyChanged("PositionNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Article {
            get {
                return this.articleField;
            }
            set {
                this.articleField = value;
                this.RaisePropertyChanged("Article");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ArticleName {
            get {
                return this.articleNameField;
            }
            set {
                this.articleNameField = value;
                this.RaisePropertyChanged("ArticleName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
                this.RaisePropertyChanged("Price");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PriceSpecified {
            get {
                return this.priceFieldSpecified;
            }
            set {
                this.priceFieldSpecified = value;
                this.RaisePropertyChanged("PriceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
                this.RaisePropertyChanged("Quantity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal Summ {
            get {
                return this.summField;
            }
            set {
                this.summField = value;
                this.RaisePropertyChanged("Summ");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SummSpecified {
            get {
                return this.summFieldSpecified;
            }
            set {
                this.summFieldSpecified = value;
                this.RaisePropertyChanged("SummSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal Discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
                this.RaisePropertyChanged("Discount");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DiscountSpecified {
            get {
                return this.discountFieldSpecified;
            }
            set {
                this.discountFieldSpecified = value;
                this.RaisePropertyChanged("DiscountSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal SummDiscounted {
            get {
                return this.summDiscountedField;
            }
            set {
                this.summDiscountedField = value;
                this.RaisePropertyChanged("SummDiscounted");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SummDiscountedSpecified {
            get {
                return this.summDiscountedFieldSpecified;
            }
            set {
                this.summDiscountedFieldSpecified = value;
                this.RaisePropertyChanged("SummDiscountedSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class Coupon_Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string numberField;
        
        private string applicabilityMessageField;
        
        private string applicabilityCodeField;
        
        private string descriptionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
                this.RaisePropertyChanged("Number");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ApplicabilityMessage {
            get {
                return this.applicabilityMessageField;
            }
            set {
                this.applicabilityMessageField = value;
                this.RaisePropertyChanged("ApplicabilityMessage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ApplicabilityCode {
            get {
                return this.applicabilityCodeField;
            }
            set {
                this.applicabilityCodeField = value;
                this.RaisePropertyChanged("ApplicabilityCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class MobilePhone_Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string numberField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
                this.RaisePropertyChanged("Number");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class InstantCoupon_Type : object, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public enum ChequeType_Type {
        
        Fiscal,
        
        Soft,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public enum OperationType_Type {
        
        Sale,
        
        Return,
        
        Rollback,
    }
    
    // No literal of this type is known; XmlSerializer refuses an enum with no members,
    // so its only member stands for an empty element. Any other value fails to deserialize.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public enum BonusType_Type {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
    }
    
    // No literal of this type is known; XmlSerializer refuses an enum with no members,
    // so its only member stands for an empty element. Any other value fails to deserialize.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public enum Status_Type {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
    }
    
    // No literal of this type is known; XmlSerializer refuses an enum with no members,
    // so its only member stands for an empty element. Any other value fails to deserialize.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public enum CollaborationType_Type {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        CardNumber,
        
        IDEmissionTask,
        
        Track2,
        
        Tracks,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class ProcessRequestRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private RequestBase[] itemsField;
        
        private ItemsChoiceType[] itemsElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute("BalanceRequest", typeof(BalanceRequestBase), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ChequeRequest", typeof(ChequeRequestBase), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("OfferRequest", typeof(ChequeRequestBase), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public RequestBase[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
                this.RaisePropertyChanged("ItemsElementName");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd", IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        BalanceRequest,
        
        ChequeRequest,
        
        OfferRequest,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd")]
    public class ProcessRequestResponseProcessRequestResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ResponseBase[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("BalanceResponse", typeof(BalanceResponseBase), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ChequeResponse", typeof(ChequeResponseBase), Order=0)]
        public ResponseBase[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://loyalty.manzanagroup.ru/loyalty.xsd", ConfigurationName="ManzanaService.POSProcessingSoap")]
    public interface POSProcessingSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://loyalty.manzanagroup.ru/loyalty.xsd/ProcessRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResponseBase))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="ProcessRequestResult")]
        ProcessRequestResponseProcessRequestResult ProcessRequest(ProcessRequestRequest request, string orgName);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class POSProcessingSoapClient : System.ServiceModel.ClientBase<POSProcessingSoap>, POSProcessingSoap {
        
        public POSProcessingSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ProcessRequestResponseProcessRequestResult ProcessRequest(ProcessRequestRequest request, string orgName) {
            return base.Channel.ProcessRequest(request, orgName);
        }
    }
}
