/*
 * Checks that the Entity Framework attributes of the data access assembly agree with one another.
 * Each association is grouped by its full name and may be declared once; every navigation property
 * must name a declared association whose target end has the property's type and multiplicity and
 * whose other end is the declaring entity; every association must be named by some property. All
 * faults are collected into one assertion message, and finally EF's own object layer is loaded
 * from the assembly and must yield one association type per declared name.
 */
using System;
using System.Collections.Generic;
using System.Data.Metadata.Edm;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Ixnerix.DataAccessLayer.Tests
{
    public class EdmRelationshipTests
    {
        public EdmRelationshipTests()
        {
            // Runs before each test, ahead of any use of the EF types.
            TestConfig.UseBinEntityFramework();
        }

        [Fact]
        public void EveryNavigationPropertyNamesAnAssociationWithItsRoleTypeAndMultiplicity()
        {
            Assembly dal = typeof(IxnerixEntities).Assembly;
            Assert.NotNull(dal.GetCustomAttribute<EdmSchemaAttribute>());
            var associations = dal.GetCustomAttributes<EdmRelationshipAttribute>().ToList();
            var byName = associations.GroupBy(a => a.RelationshipNamespaceName + "." + a.RelationshipName).ToDictionary(g => g.Key, g => g.ToList());
            // Any full name that groups more than one attribute is reported as a duplicate.
            var faults = byName.Where(g => g.Value.Count > 1).Select(g => g.Key + ": declared twice").ToList();
            var named = new HashSet<string>();

            // DeclaredOnly ties each property to the entity class that declares it, which the
            // source-end check below compares against.
            foreach (Type entity in dal.GetTypes().Where(t => t.GetCustomAttribute<EdmEntityTypeAttribute>(false) != null))
                foreach (PropertyInfo property in entity.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    var navigation = property.GetCustomAttribute<EdmRelationshipNavigationPropertyAttribute>();
                    if (navigation == null) continue;
                    string name = navigation.RelationshipNamespaceName + "." + navigation.RelationshipName;
                    string where = entity.Name + "." + property.Name + " (" + name + ")";
                    named.Add(name);
                    if (!byName.TryGetValue(name, out var declared)) { faults.Add(where + ": no association"); continue; }
                    EdmRelationshipAttribute a = declared[0];
                    // An EntityCollection<T> property is the "many" side; any other navigation
                    // type is a single reference.
                    bool many = property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(EntityCollection<>);
                    Type target = many ? property.PropertyType.GetGenericArguments()[0] : property.PropertyType;
                    var ends = new[] { (role: a.Role1Name, type: a.Role1Type, multiplicity: a.Role1Multiplicity), (role: a.Role2Name, type: a.Role2Type, multiplicity: a.Role2Multiplicity) };
                    // Exactly one end must carry the target role name; zero or two ends with that
                    // name are reported.
                    var to = ends.Where(e => e.role == navigation.TargetRoleName).ToList();
                    if (to.Count != 1) { faults.Add(where + ": no single end named " + navigation.TargetRoleName); continue; }
                    var from = ends.First(e => e.role != navigation.TargetRoleName);
                    if (to[0].type != target) faults.Add(where + ": end " + to[0].role + " is " + to[0].type.Name + ", property is " + target.Name);
                    if (from.type != entity) faults.Add(where + ": end " + from.role + " is " + from.type.Name + ", declared on " + entity.Name);
                    // A collection property needs a Many end, and a reference property needs an
                    // end that is not Many.
                    if ((to[0].multiplicity == RelationshipMultiplicity.Many) != many) faults.Add(where + ": end " + to[0].role + " is " + to[0].multiplicity);
                }

            // Declared associations that no property named are reported too.
            faults.AddRange(byName.Keys.Where(k => !named.Contains(k)).Select(k => k + ": no navigation property names it"));
            Assert.True(faults.Count == 0, string.Join(Environment.NewLine, faults));

            // EF builds its object layer from these attributes when the first context opens.
            var objectLayer = new ObjectItemCollection();
            objectLayer.LoadFromAssembly(dal);
            // Equal counts show EF built an association type from every declared attribute.
            Assert.Equal(byName.Count, objectLayer.GetItems<AssociationType>().Count);
        }
    }
}
