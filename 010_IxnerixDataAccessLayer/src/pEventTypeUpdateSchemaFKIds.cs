/*
 * Defines a single-value holder mapped to the IxnerixModel complex type
 * pEventTypeUpdateSchemaFKIds. Its only property is a required Int32 named returnValue, set
 * through the factory or the setter with change reporting around it.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pEventTypeUpdateSchemaFKIds")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class pEventTypeUpdateSchemaFKIds : ComplexObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new pEventTypeUpdateSchemaFKIds Object.
        /// </summary>
        /// <param name="returnValue">Initial value of the returnValue property.</param>
        public static pEventTypeUpdateSchemaFKIds CreatepEventTypeUpdateSchemaFKIds(global::System.Int32 returnValue)
        {
            // The factory assigns returnValue through its setter, so even this single int raises
            // the changing and changed reports.
            pEventTypeUpdateSchemaFKIds pEventTypeUpdateSchemaFKIds = new pEventTypeUpdateSchemaFKIds();
            pEventTypeUpdateSchemaFKIds.returnValue = returnValue;
            return pEventTypeUpdateSchemaFKIds;
        }
        #endregion
        #region Complex Type Properties
        private global::System.Int32 _returnValue;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 returnValue
        {
            get
            {
                return _returnValue;
            }
            set
            {
                ReportPropertyChanging("returnValue");
                // SetValidValue never rejects an Int32, so any integer, including negatives and 0,
                // is stored.
                _returnValue = StructuralObject.SetValidValue(value, "returnValue");
                ReportPropertyChanged("returnValue");
            }
        }
        #endregion
    }
}
