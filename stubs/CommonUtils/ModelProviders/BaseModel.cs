// Stand-in for the maker's CommonUtils library: the base of model rows with their state.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using D23API.Base;

namespace CommonUtils.ModelProviders
{
    public abstract class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ModelStateEnum ModelState { get; set; }

        public void SetModelState(ModelStateEnum model_state, bool notify = true)
        {
            ModelState = model_state;
            if (notify)
            {
                OnPropertyChanged(nameof(ModelState));
            }
        }

        /// <summary>
        /// Changes the field and reports the property; a row in state Clone becomes Update.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string property_name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            if (ModelState == ModelStateEnum.Clone)
            {
                ModelState = ModelStateEnum.Update;
            }

            OnPropertyChanged(property_name);
        }

        protected void OnPropertyChanged(string property_name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }
    }
}
