/*
 * Contract for objects with an OnDataChanged event and a DataChanged method.
 */
namespace Inspector
{
    public interface IDataChanged
    {
        event GenericEventHandler OnDataChanged;
        void DataChanged();
    }
}
