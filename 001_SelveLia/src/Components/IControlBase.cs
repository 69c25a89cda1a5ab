/*
 * Members a bound control exposes: display order, source table and field name.
 */
namespace SelveLia.Components
{
    public interface IControlBase
    {
        int DisplayIndex { get; set; }

        string DataSourceTable { get; set; }

        string FieldName { get; set; }
    }
}
