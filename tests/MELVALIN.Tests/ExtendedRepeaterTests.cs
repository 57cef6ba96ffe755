/*
 * Rebinds an ExtendedRepeater from three rows to two and checks that only the new last row gets
 * the last-row item type, using a template that adds one Literal.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Web.ServerControls;
using Xunit;

public class ExtendedRepeaterTests
{
    class Row : ITemplate
    {
        public void InstantiateIn(Control container) { container.Controls.Add(new Literal()); }
    }

    [Fact]
    public void Rebound_repeater_puts_the_last_row_template_on_the_new_last_row()
    {
        var r = new ExtendedRepeater { ItemTemplate = new Row(), ItemTemplateLastRow = new Row() };
        r.DataSource = new[] { "a", "b", "c" };
        r.DataBind();
        // With two rows, index 1 is now the last row, not index 2.
        r.DataSource = new[] { "a", "b" };
        r.DataBind();

        Assert.IsType<ExtendedRepeaterItem>(r.Items[1]);
        Assert.IsNotType<ExtendedRepeaterItem>(r.Items[0]);
    }
}
