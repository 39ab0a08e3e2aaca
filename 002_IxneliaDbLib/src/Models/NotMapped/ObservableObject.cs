using System.ComponentModel;

namespace IxneliaDbLib.Models.NotMapped
{
    /// <summary>
    /// Base for objects shown in bound views; raises PropertyChanged for the named property.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
