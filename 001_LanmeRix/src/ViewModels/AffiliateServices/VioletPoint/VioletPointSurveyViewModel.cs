namespace LanmeRix.ViewModels.AffiliateServices.VioletPoint
{
    using LanmeRix.Models.NetworkRequests;
    using LanmeRix.Services.Loading;
    using LanmeRix.Services.Navigation;
    using LanmeRix.Services.Network.Api;
    using LanmeRix.Services.Session;
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Forms;

    /// <summary>
    /// The violet point survey view model.
    /// </summary>
    public class VioletPointSurveyViewModel : BaseViewModel
    {
        /// <summary>
        /// The page service.
        /// </summary>
        private readonly INavigationService _pageService;
        /// <summary>
        /// The loading service.
        /// </summary>
        private readonly ILoadingService _loadingService;
        /// <summary>
        /// The affiliate session service.
        /// </summary>
        private readonly ISessionService _affiliateSessionService;
        /// <summary>
        /// The violet point service.
        /// </summary>
        private readonly IVioletPointService _violetPointService;
        /// <summary>
        /// The title.
        /// </summary>
        private string _Title;
        /// <summary>
        /// The are views enabled.
        /// </summary>
        private bool _AreViewsEnabled;
        /// <summary>
        /// The answers.
        /// </summary>
        private short[] _Answers;
        /// <summary>
        /// The answer 1.
        /// </summary>
        private short _Answer1;
        /// <summary>
        /// The answer 2.
        /// </summary>
        private short _Answer2;
        /// <summary>
        /// The answer 3.
        /// </summary>
        private short _Answer3;
        /// <summary>
        /// The answer 4.
        /// </summary>
        private short _Answer4;
        /// <summary>
        /// The answer 5.
        /// </summary>
        private short _Answer5;
        /// <summary>
        /// The answer 6.
        /// </summary>
        private short _Answer6;
        /// <summary>
        /// The answer 7.
        /// </summary>
        private short _Answer7;
        /// <summary>
        /// The answer 8.
        /// </summary>
        private short _Answer8;
        /// <summary>
        /// The answer 9.
        /// </summary>
        private short _Answer9;
        /// <summary>
        /// The answer 10.
        /// </summary>
        private short _Answer10;
        /// <summary>
        /// The answer 11.
        /// </summary>
        private short _Answer11;
        /// <summary>
        /// The answer 12.
        /// </summary>
        private short _Answer12;
        /// <summary>
        /// The answer 13.
        /// </summary>
        private short _Answer13;
        /// <summary>
        /// The answer 14.
        /// </summary>
        private short _Answer14;
        /// <summary>
        /// The answer 15.
        /// </summary>
        private short _Answer15;
        /// <summary>
        /// The answer 16.
        /// </summary>
        private short _Answer16;
        /// <summary>
        /// Gets the command to save surveys.
        /// </summary>
        /// <value>
        /// The save survey command.
        /// </value>
        public ICommand SaveSurveyCommand { get; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title
        {
            get => _Title;
            set
            {
                SetValue(ref _Title, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [are view enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [are view enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool AreViewsEnabled
        {
            get => _AreViewsEnabled;
            set
            {
                SetValue(ref _AreViewsEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets the answers.
        /// </summary>
        /// <value>
        /// The answers.
        /// </value>
        public short[] Answers
        {
            get => _Answers;
            set
            {
                SetValue(ref _Answers, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer1.
        /// </summary>
        /// <value>
        /// The answer1.
        /// </value>
        public short Answer1
        {
            get => _Answer1;
            set
            {
                SetValue(ref _Answer1, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer2.
        /// </summary>
        /// <value>
        /// The answer2.
        /// </value>
        public short Answer2
        {
            get => _Answer2;
            set
            {
                SetValue(ref _Answer2, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer3.
        /// </summary>
        /// <value>
        /// The answer3.
        /// </value>
        public short Answer3
        {
            get => _Answer3;
            set
            {
                SetValue(ref _Answer3, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer4.
        /// </summary>
        /// <value>
        /// The answer4.
        /// </value>
        public short Answer4
        {
            get => _Answer4;
            set
            {
                SetValue(ref _Answer4, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer5.
        /// </summary>
        /// <value>
        /// The answer5.
        /// </value>
        public short Answer5
        {
            get => _Answer5;
            set
            {
                SetValue(ref _Answer5, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer6.
        /// </summary>
        /// <value>
        /// The answer6.
        /// </value>
        public short Answer6
        {
            get => _Answer6;
            set
            {
                SetValue(ref _Answer6, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer7.
        /// </summary>
        /// <value>
        /// The answer7.
        /// </value>
        public short Answer7
        {
            get => _Answer7;
            set
            {
                SetValue(ref _Answer7, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer8.
        /// </summary>
        /// <value>
        /// The answer8.
        /// </value>
        public short Answer8
        {
            get => _Answer8;
            set
            {
                SetValue(ref _Answer8, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer9.
        /// </summary>
        /// <value>
        /// The answer9.
        /// </value>
        public short Answer9
        {
            get => _Answer9;
            set
            {
                SetValue(ref _Answer9, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer10.
        /// </summary>
        /// <value>
        /// The answer10.
        /// </value>
        public short Answer10
        {
            get => _Answer10;
            set
            {
                SetValue(ref _Answer10, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer11.
        /// </summary>
        /// <value>
        /// The answer11.
        /// </value>
        public short Answer11
        {
            get => _Answer11;
            set
            {
                SetValue(ref _Answer11, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer12.
        /// </summary>
        /// <value>
        /// The answer12.
        /// </value>
        public short Answer12
        {
            get => _Answer12;
            set
            {
                SetValue(ref _Answer12, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer13.
        /// </summary>
        /// <value>
        /// The answer13.
        /// </value>
        public short Answer13
        {
            get => _Answer13;
            set
            {
                SetValue(ref _Answer13, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer14.
        /// </summary>
        /// <value>
        /// The answer14.
        /// </value>
        public short Answer14
        {
            get => _Answer14;
            set
            {
                SetValue(ref _Answer14, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer15.
        /// </summary>
        /// <value>
        /// The answer15.
        /// </value>
        public short Answer15
        {
            get => _Answer15;
            set
            {
                SetValue(ref _Answer15, value);
            }
        }

        /// <summary>
        /// Gets or sets the answer16.
        /// </summary>
        /// <value>
        /// The answer16.
        /// </value>
        public short Answer16
        {
            get => _Answer16;
            set
            {
                SetValue(ref _Answer16, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VioletPointSurveyViewModel"/> class.
        /// </summary>
        /// <param name="pageService">The page service.</param>
        /// <param name="loadingService">The loading service.</param>
        /// <param name="affiliateSessionnService">The affiliate sessionn service.</param>
        /// <param name="violetPointService">The violet point service.</param>
        public VioletPointSurveyViewModel(INavigationService pageService, ILoadingService loadingService, ISessionService affiliateSessionnService, IVioletPointService violetPointService)
        {
            _pageService = pageService;
            _loadingService = loadingService;
            _affiliateSessionService = affiliateSessionnService;
            _violetPointService = violetPointService;
            Title = "Encuesta";
            AreViewsEnabled = true;
            // Sixteen slots, one per survey question; the submitted answers are read from Answer1
            // through Answer16, not from this array.
            Answers = new short[16];
            SaveSurveyCommand = new Command(async vm => await SaveSurvey());
        }

        /// <summary>
        /// Saves the survey.
        /// </summary>
        /// <returns></returns>
        private async Task SaveSurvey()
        {
            // The views stay disabled while the survey is being saved.
            AreViewsEnabled = false;
            // A survey counts as complete only when every answer is positive; zero, the default,
            // means unanswered.
            if(ValidateSurvey())
            {
                bool confirmed = await DisplayConfirmSaveSurvey();
                if(confirmed)
                {
                    ShowLoadingMessage();
                    // The affiliation number must be numeric text, or the parse throws before
                    // anything is sent.
                    int affiliationNumber = int.Parse(_affiliateSessionService.GetAffiliationNumber());
                    VioletPointSurveyParams parameters = new VioletPointSurveyParams
                    {
                        NumAfi = affiliationNumber,
                        FechaHoraReg = DateTime.Now.Ticks,
                        Respuestas = new short[]
                        {
                            Answer1,Answer2,Answer3,Answer4,Answer5,Answer6,Answer7,Answer8,
                            Answer9,Answer10,Answer11,Answer12,Answer13,Answer14,Answer15,Answer16
                        }
                    };

                    var response = await _violetPointService.SendSurvey(parameters);
                    if (!response.Error)
                    {
                        // The overlay is hidden before each alert so the dialog is not covered.
                        HideLoadingMessage();
                        await DisplaySuccessAlert();
                        // The survey page is closed only on success; on error the user stays and
                        // can resend.
                        await _pageService.PopAsync();
                    }
                    else
                    {
                        HideLoadingMessage();
                        await DisplayErrorAlert();
                    }
                }
            }
            else
            {
                // An incomplete survey shows this message without asking for confirmation.
                await _pageService.DisplayAlert("Encuesta incompleta", "Es necesario contestar todas las preguntas, se indica con color rojo las preguntas que no se han respondido.", "OK");
            }
            // Also reached after a declined confirmation or a send error, so the views are
            // re-enabled on every path that does not throw.
            AreViewsEnabled = true;
        }

        /// <summary>
        /// validate the survey
        /// </summary>
        /// <returns></returns>
        private bool ValidateSurvey()
        {
            // Each of the sixteen answers must be greater than zero.
            return (Answer1 > 0)   &&
                    (Answer2 > 0)  && (Answer3 > 0)  &&
                    (Answer4 > 0)  && (Answer5 > 0)  &&
                    (Answer6 > 0)  && (Answer7 > 0)  &&
                    (Answer8 > 0)  && (Answer9 > 0)  &&
                    (Answer10 > 0) && (Answer11 > 0) &&
                    (Answer12 > 0) && (Answer13 > 0) &&
                    (Answer14 > 0) && (Answer15 > 0) &&
                    (Answer16 > 0);
        }

        /// <summary>
        /// Displays the confirm save survey.
        /// </summary>
        /// <returns></returns>
        private async Task<bool> DisplayConfirmSaveSurvey()
        {
            string message = "¿Seguro/a que quieres guardar la siguiente información?";
            var confirmed = await _pageService.DisplayAlert("Guardar Encuesta", message, "Si", "No");
            return confirmed;
        }

        /// <summary>
        /// Displays the success alert.
        /// </summary>
        /// <returns></returns>
        private async Task DisplaySuccessAlert()
        {
            string message = "Se guardo con éxito la encuesta";
            await _pageService.DisplayAlert("Información Guardada", message, "OK");
        }

        /// <summary>
        /// Displays the error alert.
        /// </summary>
        /// <returns></returns>
        private async Task DisplayErrorAlert()
        {
            string message = "No fue posible guardar las respuestas";
            await _pageService.DisplayAlert("Información no guardada", message, "OK");
        }

        /// <summary>
        /// Shows the loading message
        /// </summary>
        private void ShowLoadingMessage()
        {
            _loadingService.Show("Guardando las respuestas...");
        }

        /// <summary>
        /// Hides the loading message.
        /// </summary>
        private void HideLoadingMessage()
        {
            _loadingService.Hide();
        }
    }
}
