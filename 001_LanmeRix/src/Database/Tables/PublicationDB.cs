using LanmeRix.ExtensionMethods;
using Realms;
using Xamarin.Forms;

namespace LanmeRix.Database.Tables
{
    /// <summary>
    /// Clase que representa una entidad de la publicación en Realm.
    /// </summary>
    public class PublicationDB : RealmObject
    {
        #region Propiedades

        /// <summary>
        /// PK de esta entidad que se comparte con el servidor.
        /// </summary>
        [PrimaryKey]
        public int IdPublicacion { get; set; }

        /// <summary>
        /// Titulo de la publicación que se mostrará en la categoría de Publicaciones
        /// </summary>
        public string Titulo { get; set; }

        /// <summary>
        /// Texto HTML de la publicación que se mostrará en la página respectiva.
        /// </summary>
        public string Contenido { get; set; }

        /// <summary>
        /// A que categoria de la sección de publicaciones se mostrará.
        /// </summary>
        public string Catalogo { get; set; }

        /// <summary>
        /// Es la miniatura que se muestra en la cuadrícula de las publicaciones. - Máximo Ancho x Alto 240x240 px<br/>
        /// </summary>
        public byte[] Thumbnail { get; set; }

        /// <summary>
        /// Indica la fecha/hora en la que se subió la publicación en server.
        /// </summary>
        public long? Ticks { get; set; }

        /// <summary>
        /// Es la imagen de arriba en la página de publicaciones. (Si no se manda, se coloca el thumbnail)<br/>
        /// Máximo Ancho x Alto 2240x2240 px
        /// </summary>
        public byte[] ImagenPrimaria { get; set; }

        /// <summary>
        /// Es la imagen de abajo en la página de publicaciones.(Si no se manda, se coloca el thumbnail)<br/>
        /// Máximo Ancho x Alto 2240x2240 px
        /// </summary>
        public byte[] ImagenSecundaria { get; set; }
        #endregion Propiedades

        #region ImageSource

        /// <summary>
        /// This property is not stored. The bytes are turned into an image again on every access,
        /// so binding many cells decodes each thumbnail each time it is read.
        /// </summary>
        [Ignored]
        public ImageSource ThumbnailSource
        {
            get
            {
                // Only an empty array gives null. A null array does not match the zero-length
                // test, so it goes on to ToImageSource.
                return Thumbnail?.Length == 0 ? null : Thumbnail.ToImageSource();
            }
        }

        [Ignored]
        public ImageSource ImagenPrimariaSource
        {
            get
            {
                // The same empty-array rule as the thumbnail applies here. Falling back to the
                // thumbnail when this image is missing is left to the page that shows it.
                return ImagenPrimaria?.Length == 0 ? null : ImagenPrimaria.ToImageSource();
            }
        }

        [Ignored]
        public ImageSource ImagenSecundariaSource
        {
            get
            {
                // The same empty-array rule applies here. Each read decodes the image again, and
                // the bytes can be up to 2240x2240 px.
                return ImagenSecundaria?.Length == 0 ? null : ImagenSecundaria.ToImageSource();
            }
        }
        #endregion ImageSource
    }
}
