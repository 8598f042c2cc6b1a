// Stand-in for the maker's WpfUtils library: BaseViewModel.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace WpfUtils.Windows.BaseViewModels
{
    /// <summary>
    /// Plain view model base (no WPF base type) with change notification and disposal.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged, IDisposable
    {
        #region Fields

        protected bool _selected;
        private bool _isReadOnly;

        #endregion

        #region Properties

        public virtual bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                if (_selected == value)
                {
                    return;
                }

                _selected = value;
                OnPropertyChanged();
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                if (_isReadOnly == value)
                {
                    return;
                }

                _isReadOnly = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Native handle of the host window.
        /// </summary>
        public IntPtr ParentWindow { get; set; }

        #endregion

        #region Public methods

        public virtual void OnKeyDown(Key key, ModifierKeys modifiers)
        {
        }

        #endregion

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
