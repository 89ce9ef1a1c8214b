namespace TeltaRel.ViewModel
{
    /// <summary>
    /// The address a web page shows, with its Title and IsBusy from BaseViewModel.
    /// </summary>
    public class WebViewModel : BaseViewModel
    {
        private string source = string.Empty;

        public string Source
        {
            get { return source; }
            set { SetProperty(ref source, value); }
        }
    }
}
