/*
 * Holds one chart entry: an integer cost, its label and a decimal percentage.
 */
using System.Web;

public class GrafCostAndTurnoverData
{
    public GrafCostAndTurnoverData()
    {
    }

    public int Cost { get; set; }
    public string Label { get; set; }
    public decimal Percent { get; set; }
}
