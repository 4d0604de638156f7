namespace LanmeRix.ViewModels.AffiliateServices.VioletPoint
{
    using LanmeRix.Models.Lists;
    using LanmeRix.Models.NetworkResponses;
    using LanmeRix.Services.Dialer;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Xamarin.Forms;

    /// <summary>
    /// Class detail violet point view model
    /// </summary>
    public class DetailVioletPointViewModel : BaseViewModel
    {
        /// <summary>
        /// The dialer service
        /// </summary>
        private readonly IDialer _dialerService;
        /// <summary>
        /// The violet point
        /// </summary>
        private VioletPoint _violetPoint;
        /// <summary>
        /// The marcados
        /// </summary>
        private List<IconTitleRow> _Marcados;
        /// <summary>
        /// The municipio desc
        /// </summary>
        private string _MunicipioDesc;
        /// <summary>
        /// Gets the call command.
        /// </summary>
        /// <value>
        /// The call command.
        /// </value>
        public ICommand CallCommand { get; }

        /// <summary>
        /// Gets or sets the violet point.
        /// </summary>
        /// <value>
        /// The violet point.
        /// </value>
        public VioletPoint VioletPoint
        {
            get => _violetPoint;
            set
            {
                SetValue(ref _violetPoint, value);
                // Maps the city code to a display name; any code outside 1 to 6, including zero,
                // shows as San Quintín.
                MunicipioDesc = _violetPoint.Municipio == 1 ? "Mexicali" : _violetPoint.Municipio == 2 ? "Tijuana" : _violetPoint.Municipio == 3 ? "Ensenada" : _violetPoint.Municipio == 4 ? "Rosarito" : _violetPoint.Municipio == 5 ? "Tecate" : _violetPoint.Municipio == 6 ? "San Felipe" : "San Quintín";
                // Telefonos and Marcaciones are parallel lists separated by '/', paired by
                // position, so the nth phone goes with the nth dialing string.
                string[] Telefs = this.VioletPoint.Telefonos.Split('/');
                string[] Marcs = this.VioletPoint.Marcaciones.Split('/');
                // A new list is assigned, rather than cleared, so the Marcados setter raises
                // change notification for the bound view.
                Marcados = new List<IconTitleRow>();
                // The loop stops at the shorter list, so a dialing string without its phone (or a
                // phone without its dialing string) is left out.
                for(int i = 0; i < Marcs.Length && i < Telefs.Length; i++)
                {
                    // Spaces are removed from the displayed number, while the dialing string is
                    // kept as given.
                    Marcados.Add(new IconTitleRow { Title = Telefs[i].Replace(" ", ""), Icon = "ic_phone_call.png", Subtitle = Marcs[i] });
                }
            }
        }

        /// <summary>
        /// Gets or sets the marcados.
        /// </summary>
        /// <value>
        /// The marcados.
        /// </value>
        public List<IconTitleRow> Marcados
        {
            get => _Marcados;
            set
            {
                SetValue(ref _Marcados, value);
            }
        }

        /// <summary>
        /// Gets or sets the municipio desc.
        /// </summary>
        /// <value>
        /// The municipio desc.
        /// </value>
        public string MunicipioDesc
        {
            get => _MunicipioDesc;
            set
            {
                SetValue(ref _MunicipioDesc, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DetailVioletPointViewModel"/> class.
        /// </summary>
        /// <param name="dialerService">The dialer service.</param>
        public DetailVioletPointViewModel(IDialer dialerService)
        {
            _dialerService = dialerService;
            CallCommand = new Command(CallVioletPoint);
        }

        /// <summary>
        /// Calls the violet point.
        /// </summary>
        /// <param name="item">The item.</param>
        private void CallVioletPoint(object item)
        {
            // Returns early when the parameter's text is empty; the parameter itself is expected
            // to be non-null.
            if(string.IsNullOrEmpty(item.ToString()))
                return;

            string phoneNumber = item.ToString();
            // The value passed in is dialed unchanged.
            _dialerService.Open(phoneNumber);
        }
    }
}
