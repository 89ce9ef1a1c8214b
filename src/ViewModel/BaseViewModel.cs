/*
 * Base for view models that raises PropertyChanged when a bound value actually changes. Setters
 * call SetProperty, which ignores equal values, stores the new value, runs an optional callback,
 * and then notifies listeners under the calling member's name. IsBusy and Title both use it this
 * way.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace TeltaRel.ViewModel
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        private bool isBusy;

        private string title = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses the default comparer, so setting Title to the same string twice raises the event
        /// only once and returns false the second time.
        /// </summary>
        protected bool SetProperty<T>
        (ref T backingStore, T value,
         [CallerMemberName]string propertyName = "",
         Action onChanged = null)
        {


            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;

            if (onChanged != null)
                onChanged();

            OnPropertyChanged(propertyName);

            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the handler to a local means a listener removed after the null check cannot
            // cause a null invocation.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));


        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        public BaseViewModel()
        {
        }
    }
}
