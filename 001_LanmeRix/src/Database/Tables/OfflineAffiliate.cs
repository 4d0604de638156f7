using LanmeRix.ExtensionMethods;
using Realms;
using Xamarin.Forms;

namespace LanmeRix.Database.Tables
{
    /// <summary>
    /// Esta entidad almacenará la info de los afiliados en sesión.
    /// </summary>
    public class OfflineAffiliate:RealmObject
    {
        #region Propiedades

        /// <summary>
        /// PK del afiliado.
        /// </summary>
        [PrimaryKey]
        public int NumAfiliacion { get; set; }

        public int Asegurado { get; set; }

        public string NombrePaciente { get; set; }

        /// <summary>
        /// This property has only a getter, so Realm does not store it. It always shows the current
        /// NombrePaciente.
        /// </summary>
        public string Title => NombrePaciente;

        public string Sexo { get; set; }

        public int Edad { get; set; }

        /// <summary>
        /// Icono circular del usuario.
        /// </summary>
        public byte[] ImagenAfiliado { get; set; }

        public bool NecesitaConfirmarContacto { get; set; }

        /// <summary>
        /// Puede ser derechohabiente o conyugues.
        /// </summary>
        public long Grupo { get; set; }

        public string UnidadMedica { get; set; }

        public int IdUnidadMedica { get; set; }

        /// <summary>
        /// This value is built again on every read and is not stored. When there are no image
        /// bytes, the bundled default user icon is used.
        /// </summary>
        public ImageSource Icon => ImagenAfiliado != null ? ImagenAfiliado.ToImageSource() : (ImageSource)"ic_default_user.png";
        #endregion Propiedades

        /// <summary>
        /// Realm needs this parameterless constructor to create objects when reading them back.
        /// </summary>
        public OfflineAffiliate() { }
    }
}
