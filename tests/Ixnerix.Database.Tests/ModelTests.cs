/*
 * Checks that the EF model maps onto the live schema. One test finds every ObjectSet<> property by
 * reflection and fetches at most one row from each. The other reads the function import names from
 * the conceptual container and invokes each wrapper.
 */
using System;
using System.Collections;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Linq;
using Ixnerix.DataAccessLayer;
using Xunit;

namespace Ixnerix.Database.Tests
{
    /// <summary>The EF model loads on the schema: every entity set and every function import, through IxnerixEntities as the program makes it.</summary>
    [Collection("database")]
    public class ModelTests
    {
        /// <summary>
        /// The fixture parameter only makes xUnit supply the shared collection fixture; the body
        /// itself just loads configuration.
        /// </summary>
        public ModelTests(DatabaseFixture db) { DatabaseFixture.LoadConfig(); }

        [Fact]
        public void EveryEntitySetIsQueryable()
        {
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                var sets = typeof(IxnerixEntities).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(ObjectSet<>)).ToList();
                Assert.Equal(120, sets.Count);
                foreach (var set in sets)
                {
                    var query = (IQueryable)set.GetValue(db, null);
                    // The element type is known only at run time, so Queryable.Take(query, 1) is
                    // built as an expression; the empty loop forces the SQL to execute.
                    foreach (var row in (IEnumerable)query.Provider.CreateQuery(System.Linq.Expressions.Expression.Call(typeof(Queryable), "Take",
                                 new[] { query.ElementType }, query.Expression, System.Linq.Expressions.Expression.Constant(1)))) { }
                }
            }
        }

        [Fact]
        public void EveryFunctionImportRuns()
        {
            using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                var imports = db.MetadataWorkspace.GetEntityContainer("IxnerixEntities", DataSpace.CSpace).FunctionImports.Select(f => f.Name).ToList();
                Assert.True(imports.Count >= 113);
                foreach (var name in imports)
                {
                    // Skips the overload taking a MergeOption; First throws if an import has no
                    // wrapper of that name.
                    var wrapper = typeof(IxnerixEntities).GetMethods().First(m => m.Name == name && !m.GetParameters().Any(p => p.ParameterType == typeof(MergeOption)));
                    // An array of nulls passes null, or a value type's default, as every argument.
                    var result = wrapper.Invoke(db, new object[wrapper.GetParameters().Length]);
                    // Only an enumerable result is walked, which is what executes it; any other
                    // result is left as returned.
                    if (result is IEnumerable rows) foreach (var row in rows) { }
                }
            }
        }
    }
}
