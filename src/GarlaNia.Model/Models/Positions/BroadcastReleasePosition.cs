
/*
 * Adds a theme, a description and a template-origin flag to a position; the manager stores all
 * three on the release row.
 */
namespace GarlaNia.Model.Models.Positions
{
    public class BroadcastReleasePosition : BroadcastPosition
    {
        private string _theme;
        private string _description;
        private bool _createdFromTemplate;

        public string Theme
        {
            get => _theme;
            set => SetProperty(ref _theme, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        /// <summary>
        /// Set to true by SignDay for releases made from templates.
        /// </summary>
        public bool CreatedFromTemplate
        {
            get => _createdFromTemplate;
            set => SetProperty(ref _createdFromTemplate, value);
        }
    }
}
