/*
 * Describes one pie slice by its label, numeric value and color string.
 */
namespace RenbeNor.Domain.Models.PieChart
{
    public class PieChartItem
    {
        public string Label { get; set; }

        public double Value { get; set; }

        public string Color { get; set; }

    }

 
}
