/*
 * Entity Framework complex types, each holding one result row of the function it is named after;
 * the context fills them in and callers read their properties. Each class derives from
 * ComplexObject, and its EdmComplexTypeAttribute Name must match the complex type name in the
 * IxnerixModel model or mapping fails. Serializable and DataContract(IsReference=true) let the
 * rows pass through binary and data-contract serialization, the latter keeping shared object
 * references. The IsNullable flags are model metadata only: the plain auto-properties accept any
 * value, so only the C# type limits what a property can hold.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Rows of pNeedEventListQueues: the users queued for a staff-need shift of an event type on a date.
    /// </summary>
    [Serializable()]
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pNeedEventListQueues_Result")]
    [DataContractAttribute(IsReference=true)]
    public partial class pNeedEventListQueues_Result : ComplexObject
    {
        /// <summary>
        /// An int marked IsNullable=false, so the model needs a value in every row; a null column
        /// cannot become an int.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int pkId { get; set; }

        /// <summary>
        /// Marked non-nullable, but the string auto-property does no check, so code can still
        /// assign null to it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string fkUserId { get; set; }

        /// <summary>
        /// FirstName and LastName may both be null; code that joins them into a display name has to
        /// handle either one missing.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string FirstName { get; set; }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string LastName { get; set; }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime createdDateTime { get; set; }

        /// <summary>
        /// An int rather than a bool, and this type gives its values no meaning, so callers compare
        /// against the numbers the result carries.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int booked { get; set; }
    }

    /// <summary>
    /// Rows of pListUsersWithFutureEventTypeCounter: the users with future events of an event type, and how many.
    /// </summary>
    [Serializable()]
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pListUsersWithFutureEventTypeCounter_Result")]
    [DataContractAttribute(IsReference=true)]
    public partial class pListUsersWithFutureEventTypeCounter_Result : ComplexObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string userId { get; set; }

        /// <summary>
        /// Nullable, so a row can carry no count at all; null is a separate case from 0 and needs
        /// HasValue or a default before arithmetic.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> totalEvents { get; set; }
    }

    /// <summary>
    /// Rows of pListUserSchemas: the schemas a user has events on.
    /// </summary>
    [Serializable()]
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pListUserSchemas_Result")]
    [DataContractAttribute(IsReference=true)]
    public partial class pListUserSchemas_Result : ComplexObject
    {
        /// <summary>
        /// Here pkId is a string, unlike the int pkId of pNeedEventListQueues_Result.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string pkId { get; set; }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string name { get; set; }
    }

    /// <summary>
    /// Rows of pListMessages: a summary of the messages a user has received.
    /// </summary>
    [Serializable()]
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pListMessages_Result")]
    [DataContractAttribute(IsReference=true)]
    public partial class pListMessages_Result : ComplexObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string pkId { get; set; }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Subject { get; set; }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string fkUserIdFrom { get; set; }

        /// <summary>
        /// Three states: under a test such as IsRead == true, both false and null count as unread.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> IsRead { get; set; }

        /// <summary>
        /// SendDate may be null, so sorting or formatting by it has to handle a missing date.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> SendDate { get; set; }
    }

    /// <summary>
    /// Rows of pListUsersWithEventTimesOnSchemaAndDate: the users with events on a schema on a date, and their event times.
    /// </summary>
    [Serializable()]
    [EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="pListUsersWithEventTimesOnSchemaAndDate")]
    [DataContractAttribute(IsReference=true)]
    public partial class pListUsersWithEventTimesOnSchemaAndDate : ComplexObject
    {
        /// <summary>
        /// Unlike the other classes, this one's name and model Name carry no _Result suffix; the
        /// Name still has to match the model type.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string userId { get; set; }

        /// <summary>
        /// Both times are required DateTime values; nothing here checks that dateEnd follows
        /// dateStart.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime dateStart { get; set; }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime dateEnd { get; set; }
    }
}
