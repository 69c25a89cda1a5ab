/*
 * Delegate types for filter and visibility events, plus an enum naming where a filter applies.
 */
namespace SelveLia.Components
{
    public delegate void ApplyFilterHandler(object sender, string filter);

    public delegate void DataGridFilterVisibleChangedHandler(object sender, DataGridFilterVisibleChangedArgs e);

    public delegate void DataGridFilterVisibleChangingHandler(object sender, DataGridFilterVisibleChangingArgs e);

    public enum FilterSource
    {
        ResultSet = 0,
        Database = 1
    }
}
