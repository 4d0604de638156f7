/*
 * Builds the appointment request page in code. It adds page resources with implicit styles for
 * CustomGrid and CustomLabel, an affiliate header, a note that can be hidden, pickers for service,
 * date and doctor, a three-column schedule grid, an error label and a booking button. Values
 * arrive only through bindings to the BindingContext. Picker, selection and button events go to
 * handlers of this partial class. HorariosTemplateLoader builds each schedule cell when the
 * CollectionView asks for one.
 */
namespace LanmeRix.Views.AffiliateServices.Appointments.RequestAppointment
{
    using System;
    using LanmeRix.Views.Converters;
    using LanmeRix.Views.PlatformSpecific;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Defines the <see cref="RequestAppointmentView" />.
    /// </summary>
    public partial class RequestAppointmentView : ContentPage
    {
        /// <summary>
        /// These fields are assigned only in InitializeComponent, so they stay null until it has
        /// run.
        /// </summary>
        private ScrollView scroll;
        private Label ImportantNoteLabel;
        private Button BtnShowHide;
        private Picker pServicios;
        private Picker pFechas;
        private Picker pMedicos;
        private CollectionView pHorarios;

        /// <summary>
        /// Builds the page in code; bindings resolve against BindingContext, and the schedules grid
        /// hides while IsLoading is true.
        /// </summary>
        private void InitializeComponent()
        {
            var invertBooleanConverter = new InvertBooleanConverter();

            this.SetBinding(Page.TitleProperty, "Title");
            SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackGroundColor");

            // Implicit style for custom grids: highlight when selected.
            var selectedState = new VisualState { Name = "Selected" };
            selectedState.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("PageBackGroundColor") });
            selectedState.Setters.Add(new Setter { Property = CustomGrid.BorderColorProperty, Value = new DynamicResource("BorderColor") });
            var commonStates = new VisualStateGroup { Name = "CommonStates" };
            commonStates.States.Add(new VisualState { Name = "Normal" });
            commonStates.States.Add(selectedState);
            var gridStyle = new Style(typeof(CustomGrid));
            gridStyle.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = new VisualStateGroupList { commonStates } });
            Resources.Add(gridStyle);

            // Implicit style for custom labels, sized per device.
            var labelStyle = new Style(typeof(CustomLabel));
            labelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(10) });
            labelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            labelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("LabelColor") });
            labelStyle.Setters.Add(new Setter { Property = Label.PaddingProperty, Value = new Thickness(5) });
            labelStyle.Setters.Add(new Setter { Property = CustomLabel.LinesProperty, Value = 2 });

            var labelDeviceStates = new VisualStateGroup { Name = "DeviceStates" };
            var labelIosPhoneSmall = new VisualState { Name = "iOS_Phone_Small" };
            labelIosPhoneSmall.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 10d });
            labelIosPhoneSmall.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(5) });
            labelDeviceStates.States.Add(labelIosPhoneSmall);
            var labelAndroidPhoneSmall = new VisualState { Name = "Android_Phone_Small" };
            labelAndroidPhoneSmall.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 10d });
            labelAndroidPhoneSmall.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(8) });
            labelDeviceStates.States.Add(labelAndroidPhoneSmall);
            var labelAndroidTabletSmall = new VisualState { Name = "Android_Tablet_Small" };
            labelAndroidTabletSmall.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20d });
            labelDeviceStates.States.Add(labelAndroidTabletSmall);
            var labelIosTabletSmall = new VisualState { Name = "iOS_Tablet_Small" };
            labelIosTabletSmall.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20d });
            labelDeviceStates.States.Add(labelIosTabletSmall);
            var labelIosTabletBig = new VisualState { Name = "iOS_Tablet_Big" };
            labelIosTabletBig.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 24d });
            labelDeviceStates.States.Add(labelIosTabletBig);
            labelStyle.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = new VisualStateGroupList { labelDeviceStates } });
            Resources.Add(labelStyle);

            var converters = new ResourceDictionary();
            converters.Add("InvertBooleanConverter", invertBooleanConverter);
            Resources.Add(converters);

            scroll = new ScrollView();
            var mainLayout = new StackLayout();
            mainLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackGroundColor");

            // Affiliate data
            var affiliateGrid = new Grid { Margin = new Thickness(4) };
            affiliateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
            affiliateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            affiliateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            affiliateGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            affiliateGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            affiliateGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });

            var affiliateTitle = new Label
            {
                Text = "Datos del Afiliado",
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };
            Grid.SetColumn(affiliateTitle, 0);
            Grid.SetRow(affiliateTitle, 0);
            Grid.SetColumnSpan(affiliateTitle, 2);
            affiliateTitle.SetDynamicResource(Label.TextColorProperty, "LabelColor");
            affiliateGrid.Children.Add(affiliateTitle);

            var affiliateIcon = new Image
            {
                Margin = new Thickness(8),
                WidthRequest = 80,
                HeightRequest = 80
            };
            Grid.SetColumn(affiliateIcon, 0);
            Grid.SetRow(affiliateIcon, 1);
            Grid.SetRowSpan(affiliateIcon, 3);
            affiliateIcon.SetBinding(Image.SourceProperty, "SolicitudCita.FamilyMember.Icon");
            affiliateGrid.Children.Add(affiliateIcon);

            var affiliationLayout = new StackLayout();
            Grid.SetColumn(affiliationLayout, 1);
            Grid.SetRow(affiliationLayout, 1);
            var affiliationLabel = new Label
            {
                Margin = new Thickness(0, 16),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            var affiliationText = new FormattedString();
            var affiliationCaption = new Span { Text = "No. Afiliación ", FontAttributes = FontAttributes.Bold };
            affiliationCaption.SetDynamicResource(Span.TextColorProperty, "LabelColor");
            affiliationText.Spans.Add(affiliationCaption);
            var affiliationNumber = new Span();
            affiliationNumber.SetDynamicResource(Span.TextColorProperty, "LabelColor");
            affiliationNumber.SetBinding(Span.TextProperty, "SolicitudCita.FamilyMember.NumAfiliacion");
            affiliationText.Spans.Add(affiliationNumber);
            affiliationLabel.FormattedText = affiliationText;
            affiliationLayout.Children.Add(affiliationLabel);
            affiliateGrid.Children.Add(affiliationLayout);

            var patientLayout = new StackLayout();
            Grid.SetColumn(patientLayout, 1);
            Grid.SetRow(patientLayout, 2);
            var patientLabel = new Label
            {
                Margin = new Thickness(0, 16),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            var patientText = new FormattedString();
            var patientName = new Span { FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            patientName.SetDynamicResource(Span.TextColorProperty, "LabelColor");
            patientName.SetBinding(Span.TextProperty, "SolicitudCita.FamilyMember.NombrePaciente");
            patientText.Spans.Add(patientName);
            patientLabel.FormattedText = patientText;
            patientLayout.Children.Add(patientLabel);
            affiliateGrid.Children.Add(patientLayout);

            var unitLayout = new StackLayout();
            Grid.SetColumn(unitLayout, 1);
            Grid.SetRow(unitLayout, 3);
            var unitLabel = new Label
            {
                Margin = new Thickness(0, 16),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            unitLabel.SetBinding(Label.TextProperty, "SolicitudCita.FamilyMember.UnidadMedica");
            unitLabel.SetDynamicResource(Label.TextColorProperty, "LabelColor");
            unitLayout.Children.Add(unitLabel);
            affiliateGrid.Children.Add(unitLayout);

            mainLayout.Children.Add(affiliateGrid);

            // Important note
            var noteLayout = new StackLayout { Margin = new Thickness(8) };
            var noteFrame = new Frame
            {
                Margin = new Thickness(16, 8, 16, 8),
                Padding = new Thickness(0),
                HasShadow = true,
                CornerRadius = 4f,
                IsClippedToBounds = true,
                BackgroundColor = Color.LightGoldenrodYellow,
                BorderColor = Color.Silver,
                IsVisible = true
            };
            var noteGrid = new Grid();
            noteGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            noteGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            ImportantNoteLabel = new Label
            {
                FontSize = 12,
                Margin = new Thickness(8, 0, 8, 8),
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black
            };
            Grid.SetRow(ImportantNoteLabel, 0);

            var noteDeviceStates = new VisualStateGroup { Name = "DeviceStates" };
            var noteAndroidPhoneSmall = new VisualState { Name = "Android_Phone_Small" };
            noteAndroidPhoneSmall.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label)) });
            noteDeviceStates.States.Add(noteAndroidPhoneSmall);
            var noteIosPhoneSmall = new VisualState { Name = "iOS_Phone_Small" };
            noteIosPhoneSmall.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 10d });
            noteDeviceStates.States.Add(noteIosPhoneSmall);
            var noteAndroidTabletSmall = new VisualState { Name = "Android_Tablet_Small" };
            noteAndroidTabletSmall.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20d });
            noteDeviceStates.States.Add(noteAndroidTabletSmall);
            var noteIosTabletSmall = new VisualState { Name = "iOS_Tablet_Small" };
            noteIosTabletSmall.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20d });
            noteDeviceStates.States.Add(noteIosTabletSmall);
            var noteIosTabletBig = new VisualState { Name = "iOS_Tablet_Big" };
            noteIosTabletBig.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 24d });
            noteDeviceStates.States.Add(noteIosTabletBig);
            VisualStateManager.GetVisualStateGroups(ImportantNoteLabel).Add(noteDeviceStates);

            var noteText = new FormattedString();
            noteText.Spans.Add(new Span { Text = "Nota: \n ", FontAttributes = FontAttributes.Bold });
            noteText.Spans.Add(new Span { Text = "Para solicitar una cita médica es necesario seleccionar cada uno de los datos indicados. \n \n" });
            noteText.Spans.Add(new Span { Text = " ** Se revisara la vigencia y disponibilidad de la cita en la confirmación de su cita.", FontAttributes = FontAttributes.Bold });
            ImportantNoteLabel.FormattedText = noteText;
            noteGrid.Children.Add(ImportantNoteLabel);

            BtnShowHide = new Button
            {
                Text = "Ocultar Mensaje",
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(16, 8, 16, 8)
            };
            BtnShowHide.Clicked += OnShowHideImportantMessage;
            Grid.SetRow(BtnShowHide, 2);
            BtnShowHide.SetDynamicResource(VisualElement.BackgroundColorProperty, "ButtonColor");
            BtnShowHide.SetDynamicResource(Button.TextColorProperty, "ButtonTextColor");
            noteGrid.Children.Add(BtnShowHide);

            noteFrame.Content = noteGrid;
            noteLayout.Children.Add(noteFrame);
            mainLayout.Children.Add(noteLayout);

            // Appointment information
            var appointmentInfoLayout = new StackLayout { Margin = new Thickness(8) };
            var appointmentInfoLabel = new Label
            {
                Text = "Información para cita",
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };
            appointmentInfoLabel.SetDynamicResource(Label.TextColorProperty, "LabelColor");
            appointmentInfoLayout.Children.Add(appointmentInfoLabel);
            mainLayout.Children.Add(appointmentInfoLayout);

            // Services
            var servicesLayout = new StackLayout { Margin = new Thickness(8) };
            var servicesLabel = new Label { Text = "Selecciona servicio para consulta:", FontAttributes = FontAttributes.Bold };
            servicesLabel.SetDynamicResource(Label.TextColorProperty, "LabelColor");
            servicesLayout.Children.Add(servicesLabel);
            pServicios = new Picker
            {
                ItemDisplayBinding = new Binding("Title"),
                BackgroundColor = Color.White,
                TextColor = Color.Black
            };
            pServicios.SetBinding(Picker.ItemsSourceProperty, "Servicios");
            pServicios.SelectedIndexChanged += pServicios_SelectedIndexChanged;
            pServicios.Focused += pServicios_Focused;
            servicesLayout.Children.Add(pServicios);
            mainLayout.Children.Add(servicesLayout);

            // Dates
            var datesLayout = new StackLayout { Margin = new Thickness(8) };
            var datesLabel = new Label { Text = "Selecciona la fecha de la cita:", FontAttributes = FontAttributes.Bold };
            datesLabel.SetDynamicResource(Label.TextColorProperty, "LabelColor");
            datesLayout.Children.Add(datesLabel);
            pFechas = new Picker
            {
                ItemDisplayBinding = new Binding("Title"),
                BackgroundColor = Color.White,
                TextColor = Color.Black
            };
            pFechas.SetBinding(Picker.ItemsSourceProperty, "Fechas");
            pFechas.SelectedIndexChanged += pFechas_SelectedIndexChanged;
            pFechas.Focused += pFechas_Focused;
            datesLayout.Children.Add(pFechas);
            mainLayout.Children.Add(datesLayout);

            // Doctors
            var doctorsLayout = new StackLayout { Margin = new Thickness(8) };
            var doctorsLabel = new Label { Text = "Selecciona médico para consulta:", FontAttributes = FontAttributes.Bold };
            doctorsLabel.SetDynamicResource(Label.TextColorProperty, "LabelColor");
            doctorsLayout.Children.Add(doctorsLabel);
            pMedicos = new Picker
            {
                ItemDisplayBinding = new Binding("DATOS"),
                BackgroundColor = Color.White,
                TextColor = Color.Black
            };
            pMedicos.SetBinding(Picker.ItemsSourceProperty, "Medicos");
            pMedicos.SelectedIndexChanged += pMedicos_SelectedIndexChanged;
            pMedicos.Focused += pMedicos_Focused;
            doctorsLayout.Children.Add(pMedicos);
            mainLayout.Children.Add(doctorsLayout);

            // Schedules
            var schedulesLayout = new StackLayout { Margin = new Thickness(8) };
            var schedulesLabel = new Label { Text = "Selecciona horario de la cita:", FontAttributes = FontAttributes.Bold };
            schedulesLabel.SetDynamicResource(Label.TextColorProperty, "LabelColor");
            schedulesLayout.Children.Add(schedulesLabel);

            var loadingIndicator = new ActivityIndicator();
            AbsoluteLayout.SetLayoutBounds(loadingIndicator, new Rectangle(0.5, 0.5, -1, -1));
            AbsoluteLayout.SetLayoutFlags(loadingIndicator, AbsoluteLayoutFlags.PositionProportional);
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            schedulesLayout.Children.Add(loadingIndicator);

            pHorarios = new CollectionView
            {
                ItemsLayout = new GridItemsLayout(3, ItemsLayoutOrientation.Vertical),
                ItemsUpdatingScrollMode = ItemsUpdatingScrollMode.KeepItemsInView,
                SelectionMode = SelectionMode.Single,
                HeightRequest = 250
            };
            pHorarios.SetBinding(ItemsView.ItemsSourceProperty, "Horarios");
            pHorarios.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading", converter: invertBooleanConverter));
            pHorarios.SelectionChanged += pHorarios_SelectionChanged;

            var horariosTemplate = new DataTemplate();
            var horariosTemplateLoader = new HorariosTemplateLoader();
            horariosTemplateLoader.parentValues = new object[] { horariosTemplate, pHorarios, schedulesLayout, mainLayout, scroll, this };
            horariosTemplateLoader.root = this;
            ((IDataTemplate)horariosTemplate).LoadTemplate = horariosTemplateLoader.LoadDataTemplate;
            pHorarios.ItemTemplate = horariosTemplate;
            schedulesLayout.Children.Add(pHorarios);
            mainLayout.Children.Add(schedulesLayout);

            // Error message
            var errorLayout = new StackLayout { Margin = new Thickness(8) };
            var errorLabel = new Label
            {
                TextColor = Color.Red,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            errorLabel.SetBinding(Label.TextProperty, "ErrorMessage");
            errorLayout.Children.Add(errorLabel);
            mainLayout.Children.Add(errorLayout);

            // Schedule button
            var scheduleLayout = new StackLayout { Margin = new Thickness(8) };
            var scheduleButton = new Button { Text = "Agendar Cita" };
            scheduleButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "ButtonColor");
            scheduleButton.SetBinding(Button.CommandProperty, "ScheduleAppointmentCommand");
            scheduleButton.SetDynamicResource(Button.TextColorProperty, "ButtonTextColor");
            scheduleLayout.Children.Add(scheduleButton);
            mainLayout.Children.Add(scheduleLayout);

            scroll.Content = mainLayout;
            Content = scroll;
        }

        /// <summary>
        /// Builds one schedule cell: a CustomGrid holding the outer Frame fHorario, its inner
        /// Frame and the CustomLabel myLabel bound to the schedule's Title.
        /// </summary>
        private class HorariosTemplateLoader
        {
            /// <summary>
            /// Holds the ancestors of a cell from the template outward: the DataTemplate,
            /// pHorarios, the schedules layout, the main layout, the scroll view and the page.
            /// </summary>
            public object[] parentValues;
            public RequestAppointmentView root;

            public object LoadDataTemplate()
            {
                var myLabel = new CustomLabel { Margin = new Thickness(5) };
                myLabel.SetBinding(Label.TextProperty, "Title");

                var innerFrame = new Frame
                {
                    CornerRadius = 15,
                    Margin = new Thickness(2),
                    Padding = new Thickness(0),
                    HasShadow = false,
                    BorderColor = Color.Silver,
                    Content = myLabel
                };
                // The inner frame sits 2 units inside the silver outer frame, so a silver ring
                // shows around the page-colored cell.
                innerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackGroundColor");

                var fHorario = new Frame
                {
                    CornerRadius = 15,
                    Padding = new Thickness(0),
                    Margin = new Thickness(10),
                    HasShadow = false,
                    BackgroundColor = Color.Silver,
                    BorderColor = Color.Silver,
                    Content = innerFrame
                };

                // Rooting the cell in a CustomGrid lets the page's implicit CustomGrid style
                // apply. Its Selected state changes the background and border color when this
                // schedule is chosen.
                var grid = new CustomGrid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.Children.Add(fHorario, 0, 0);
                return grid;
            }
        }
    }
}
