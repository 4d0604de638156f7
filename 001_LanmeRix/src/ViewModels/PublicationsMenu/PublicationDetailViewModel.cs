/*
 * Shows one publication, loading it from a local table when cached, or else building it from the
 * server publication plus two downloaded images. OnAppearing skips all work once a title and
 * content are shown, so returning from the zoom page does not reload. On a cache miss it shows a
 * loading dialog, downloads the header and content images one after the other, stores the entry,
 * and then binds it. The local table is held to MAX_CACHED_PUBLICATIONS rows by deleting one row
 * before each save at the limit. ServerPublication must be set before the page appears, because
 * every lookup and request uses its IDPUBLICACION.
 */
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.Views.PublicationsMenu;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.PublicationsMenu
{
    public class PublicationDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// The row limit for the local publication table. It is static and not const, so it can be
        /// changed at run time for every instance.
        /// </summary>
        public static int MAX_CACHED_PUBLICATIONS = 5;
        /// <summary>
        /// Values sent as TipoArchivo to pick which image of a publication the server returns: 1 is
        /// the header image, 2 is the content image.
        /// </summary>
        private const int ArchiveHeaderImage = 1;
        private const int ArchiveContentImage = 2;

        private PublicationNR _serverPublication;
        private readonly IPublicationsService _archiveService;
        private readonly INavigationService _pageService;
        private readonly ILoadingService _loadingService;
        private readonly ITableHelper<PublicationDB> _publicationTable;

        private string _title;
        private string _publicationTitle;
        private string _publicationContent;

        private string _content;
        private ImageSource _headerImage;
        private bool _isHeaderImageVisible;
        private ImageSource _contentImage;
        private bool _isContentImageVisible;

        public PublicationNR ServerPublication
        {
            get { return _serverPublication; }
            set
            {
                // SetValue returns whether the value changed. Title is only refreshed to the
                // catalog name when a different publication is assigned.
                bool hasChanged = SetValue(ref _serverPublication, value);

                if(hasChanged) {
                    Title = _serverPublication.CatalogName;
                }
            }
        }

        public ICommand OnAppearingCommand { get; }
        public ICommand OnContentImageClickedCommand { get; }

        public string Title
        {
            get { return _title; }
            set
            {
                SetValue(ref _title, value);
            }
        }

        public string PublicationTitle
        {
            get { return _publicationTitle; }
            set
            {
                SetValue(ref _publicationTitle, value);
            }
        }

        public string PublicationContent
        {
            get { return _publicationContent; }
            set
            {
                SetValue(ref _publicationContent, value);
            }
        }

        public string Content
        {
            get { return _content; }
            set
            {
                SetValue(ref _content, value);
            }
        }

        public ImageSource HeaderImage
        {
            get { return _headerImage; }
            set
            {
                SetValue(ref _headerImage, value);
            }
        }

        public bool IsHeaderImageVisible
        {
            get { return _isHeaderImageVisible; }
            set
            {
                SetValue(ref _isHeaderImageVisible, value);
            }
        }

        public ImageSource ContentImage
        {
            get { return _contentImage; }
            set
            {
                SetValue(ref _contentImage, value);
            }
        }

        public bool IsContentImageVisible
        {
            get { return _isContentImageVisible; }
            set
            {
                SetValue(ref _isContentImageVisible, value);
            }
        }

        public PublicationDetailViewModel(IPublicationsService archiveService,
                                          INavigationService pageService,
                                          ILoadingService loadingService,
                                          ITableHelper<PublicationDB> publicationTable)
        {
            _archiveService = archiveService;
            _pageService = pageService;
            _loadingService = loadingService;
            _publicationTable = publicationTable;

            OnAppearingCommand = new Command(async (vm) => await OnAppearing());
            OnContentImageClickedCommand = new Command(async (vm) => await OnContentImageClicked(vm));
        }

        /// <summary>
        /// The command parameter is the tapped Image view itself. Its current Source is what the
        /// zoom page displays.
        /// </summary>
        private async Task OnContentImageClicked(object imageAsObject)
        {
            var image = imageAsObject as Image;
            var imageSource = image.Source;

            await _pageService.PushAsync(new ImageZoomView(imageSource));
        }

        /// <summary>
        /// A cached entry is used as stored, without contacting the server. Only a miss triggers
        /// the two image downloads.
        /// </summary>
        private async Task OnAppearing()
        {
            if (IsPublicationBeingShown()) return;

            var publicationInDb = GetCachedPublication();

            if (publicationInDb == null) 
            {
                ShowLoadingDialog();
                publicationInDb = await CreateDbEntryFromServerPublication();
                CachedPublication(publicationInDb);
                HideLoadingDialog();
            }

            ShowPublication(publicationInDb);
        }

        /// <summary>
        /// Both must be non-empty. A publication whose server title or content is empty never
        /// counts as shown, so it is looked up again on every appearance.
        /// </summary>
        private bool IsPublicationBeingShown()
        {
            return !string.IsNullOrEmpty(PublicationTitle) && !string.IsNullOrEmpty(PublicationContent);
        }

        private PublicationDB GetCachedPublication() {
            return _publicationTable.GetItem(ServerPublication.IDPUBLICACION);
        }

        private void ShowLoadingDialog() 
        {
            _loadingService.Show("Cargando publicación...");
        }

        private void HideLoadingDialog() 
        {
            _loadingService.Hide();
        }

        /// <summary>
        /// The header image is awaited before the content image, so the two downloads run one after
        /// the other. Ticks records when the entry was built.
        /// </summary>
        private async Task<PublicationDB> CreateDbEntryFromServerPublication() {
            var newsEntry = new PublicationDB
            {
                IdPublicacion = ServerPublication.IDPUBLICACION,
                Titulo = ServerPublication.TITULO,
                Contenido = ServerPublication.CONTENIDO,
                Catalogo = ServerPublication.CatalogName,
                Thumbnail = ServerPublication.THUMBNAIL,
                ImagenPrimaria = await GetHeaderImage(),
                ImagenSecundaria = await GetContentImage(),
                Ticks = DateTime.Now.Ticks
            };

            return newsEntry;
        }

        private void CachedPublication(PublicationDB publication) {
            // The entry to delete is the last of the first MAX_CACHED_PUBLICATIONS returned by
            // GetItems, so which publication is evicted depends on the ordering of that table helper.
            if(_publicationTable.CountItems() >= MAX_CACHED_PUBLICATIONS) {
                // For example, with 5 rows already stored, one is deleted before the save, so the
                // table stays at 5. With 4 rows the else branch saves and the count becomes 5.
                var lastItem = _publicationTable.GetItems(MAX_CACHED_PUBLICATIONS).Last();

                _publicationTable.DeleteItem(lastItem);
                _publicationTable.SaveItem(publication);
            } else {
                _publicationTable.SaveItem(publication);
            }
        }

        /// <summary>
        /// Each image is visible only when its byte array is not null. A failed download stores
        /// null and hides that image.
        /// </summary>
        private void ShowPublication(PublicationDB publication) {
            HeaderImage = publication.ImagenPrimariaSource;
            IsHeaderImageVisible = publication.ImagenPrimaria != null;

            ContentImage = publication.ImagenSecundariaSource;
            IsContentImageVisible = publication.ImagenSecundaria != null;

            SetPublicationTitle();
            SetPublicationContent();
        }

        private async Task<byte[]> GetHeaderImage()
        {
            byte[] imageBytes = await GetArchive(GetParameters(ArchiveHeaderImage));
            return imageBytes;
        }

        private async Task<byte[]> GetContentImage()
        {
            byte[] imageBytes = await GetArchive(GetParameters(ArchiveContentImage));
            return imageBytes;
        }

        /// <summary>
        /// Title and content are taken from the server publication, not from the cached row passed
        /// to ShowPublication.
        /// </summary>
        private void SetPublicationTitle()
        {
            PublicationTitle = _serverPublication.TITULO;
        }

        private void SetPublicationContent()
        {
            PublicationContent = _serverPublication.CONTENIDO;
        }

        /// <summary>
        /// Builds the archive request for the current publication; archiveType is
        /// ArchiveHeaderImage or ArchiveContentImage.
        /// </summary>
        private ArchiveParams GetParameters(int archiveType)
        {
            return new ArchiveParams()
            {
                IdPublicacion = _serverPublication.IDPUBLICACION,
                TipoArchivo = archiveType
            };
        }

        /// <summary>
        /// Returns ARCHIVO1 only when a response came back and its Error flag is false. A null or
        /// failed response yields null, which hides that image.
        /// </summary>
        private async Task<byte[]> GetArchive(ArchiveParams parameters)
        {
            var response = await _archiveService.GetPublicationArchive(parameters);
            return (response is {Error: false}) ? response.ARCHIVO1 : null;
        }
    }
}
