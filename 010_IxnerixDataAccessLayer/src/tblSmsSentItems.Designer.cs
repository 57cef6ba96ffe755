using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSmsSentItems")]
    [DataContractAttribute(IsReference=true)]
    public class tblSmsSentItems : EntityObject
    {
        #region Private fields
        private int _pkId;
        private string _text;
        private string _subject;
        private global::System.DateTime _dateSent;
        private long _telenumber;
        private int _ResponseCode;
        private string _fkCompanyId;
        #endregion // Private fields

        #region Factory

        /// <summary>
        /// Create an instance of tblSmsSentItems class.
        /// </summary>
        /// <param name="pkId">Initial value of pkId</param>
        /// <param name="text">Initial value of text</param>
        /// <param name="dateSent">Initial value of dateSent</param>
        /// <param name="telenumber">Initial value of telenumber</param>
        /// <param name="responseCode">Initial value of ResponseCode</param>
        /// <param name="fkCompanyId">Initial value of fkCompanyId</param>
        public static tblSmsSentItems CreatetblSmsSentItems(int pkId, string text, global::System.DateTime dateSent, long telenumber, int responseCode, string fkCompanyId)
        {
            tblSmsSentItems tblSmsSentItem = new tblSmsSentItems();
            tblSmsSentItem.pkId = pkId;
            tblSmsSentItem.text = text;
            tblSmsSentItem.dateSent = dateSent;
            tblSmsSentItem.telenumber = telenumber;
            tblSmsSentItem.ResponseCode = responseCode;
            tblSmsSentItem.fkCompanyId = fkCompanyId;
            return tblSmsSentItem;
        }
        #endregion // Factory

        #region Simple properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string text
        {
            get
            {
                return _text;
            }
            set
            {
                ReportPropertyChanging("text");
                _text = StructuralObject.SetValidValue(value, false, "text");
                ReportPropertyChanged("text");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string subject
        {
            get
            {
                return _subject;
            }
            set
            {
                ReportPropertyChanging("subject");
                _subject = StructuralObject.SetValidValue(value, true, "subject");
                ReportPropertyChanged("subject");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime dateSent
        {
            get
            {
                return _dateSent;
            }
            set
            {
                ReportPropertyChanging("dateSent");
                _dateSent = StructuralObject.SetValidValue(value, "dateSent");
                ReportPropertyChanged("dateSent");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long telenumber
        {
            get
            {
                return _telenumber;
            }
            set
            {
                ReportPropertyChanging("telenumber");
                _telenumber = StructuralObject.SetValidValue(value, "telenumber");
                ReportPropertyChanged("telenumber");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int ResponseCode
        {
            get
            {
                return _ResponseCode;
            }
            set
            {
                ReportPropertyChanging("ResponseCode");
                _ResponseCode = StructuralObject.SetValidValue(value, "ResponseCode");
                ReportPropertyChanged("ResponseCode");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string fkCompanyId
        {
            get
            {
                return _fkCompanyId;
            }
            set
            {
                ReportPropertyChanging("fkCompanyId");
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }

        #endregion //Simple properties

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSmsSentItems_tblMessageType", "tblMessageType")]
        public tblMessageType tblMessageType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsSentItems_tblMessageType", "tblMessageType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsSentItems_tblMessageType", "tblMessageType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblMessageType> tblMessageTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsSentItems_tblMessageType", "tblMessageType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblMessageType>("IxnerixModel.FK_tblSmsSentItems_tblMessageType", "tblMessageType", value);
                }
            }
        }

        public string FkMessageTypeId
        {
            get
            {
                if (tblMessageType != null)
                    return tblMessageType.pkId.ToString();

                if (tblMessageTypeReference.EntityKey == null) return null;
                return tblMessageTypeReference.EntityKey.EntityKeyValues[0].Value.ToString(); 
            }
        }

        #endregion


    }
}
