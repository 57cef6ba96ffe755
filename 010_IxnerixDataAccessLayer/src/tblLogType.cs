/*
 * Maps the IxnerixModel tblLogType entity: an int key and a required Name, plus the collection of
 * tblLog rows on the other side of FK_tblLog_tblLogType, the same relationship that
 * tblLog.tblLogType navigates. Setters report changes to the change tracker around each write.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer {
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblLogType")]
    [DataContractAttribute(IsReference=true)]
    public class tblLogType : EntityObject {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblLogType object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static tblLogType CreatetblLogType(int pkId, global::System.String name) {
            // Both non-nullable members are set here; a null name makes the Name setter throw
            // before the object is returned.
            tblLogType tblLogType = new tblLogType();
            tblLogType.pkId = pkId;
            tblLogType.Name = name;
            return tblLogType;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int pkId {
            get {
                return _pkId;
            }
            set {
                // As in tblLog, the key setter notifies only when the id actually changes.
                if (_pkId != value) {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private int _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name {
            get {
                return _Name;
            }
            set {
                ReportPropertyChanging("Name");
                // The false argument makes SetValidValue reject null, matching IsNullable=false.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblLog_tblLogType", "tblLog")]
        public EntityCollection<tblLog> tblLog {
            get {
                // Returns the live EntityCollection of logs of this type; adding or removing items
                // there changes each log's tblLogType link on the same relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblLog>("IxnerixModel.FK_tblLog_tblLogType", "tblLog");
            }
            set {
                // A null collection is ignored; a non-null one is attached with
                // InitializeRelatedCollection.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblLog>("IxnerixModel.FK_tblLog_tblLogType", "tblLog", value);
                }
            }
        }

        #endregion
    }
}
