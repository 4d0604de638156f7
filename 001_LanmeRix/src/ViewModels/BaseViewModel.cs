/*
 * Base for view models that raise PropertyChanged. SetValue assigns a backing field and notifies
 * bindings only on a real change, and returns whether one happened so subclasses can chain
 * follow-up work.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LanmeRix.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetValue<T>(ref T backingField, T value,
            [CallerMemberName]string propertyName = null)
        {
            // The type's default comparer decides equality, so assigning an equal value raises no
            // event and returns false.
            if (EqualityComparer<T>.Default.Equals(backingField, value))
            {
                return false;
            }

            backingField = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
