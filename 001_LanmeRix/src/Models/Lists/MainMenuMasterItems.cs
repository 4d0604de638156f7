/*
 * Builds the side menu as titled groups of rows: session actions, other information, office
 * address, support phone, the dark-mode toggle and the app version passed in by the caller. Each
 * row carries a MasterMenuItem id that a selection handler can compare against, a title and an
 * icon name.
 */
using LanmeRix.Enums;

using System.Collections.Generic;

using Xamarin.Forms;

namespace LanmeRix.Models.Lists
{
    public class MainMenuMasterItems : IListItems<NavigationGroup>
    {
        public IList<NavigationGroup> GetItems(string version)
        {
            var items = new List<NavigationGroup>();

            #region Session
            var sessionGroup = new NavigationGroup("Sesión");
            // Icon names are assigned as strings and converted implicitly to ImageSource.
            sessionGroup.Add(new MenuRow
            {
                Id = MasterMenuItem.Logout,
                Title = "Cerrar sesión",
                Icon = "fas-sign-out-alt"
            });

            sessionGroup.Add(new MenuRow
            {
                Id = MasterMenuItem.ChangePasword,
                Title = "Cambiar Contraseña",
                Icon = "fas-key"
            });
            // Groups are appended in the order they are built, which fixes their position in the
            // returned list.
            items.Add(sessionGroup);
            #endregion

            #region Other Data
            // The collection initializer calls the Add method that NavigationGroup inherits from
            // List, the same as the explicit Add calls above.
            var otherDataGroup = new NavigationGroup("Otros Datos")
            {
                new MenuRow
                {
                    Id = MasterMenuItem.About,
                    Title = "Acerca de",
                    Icon = "fas-info-circle",
                },
                new MenuRow
                {
                    Id = MasterMenuItem.Privacy,
                    Title = "Aviso de privacidad",
                    Icon = "fas-lock",
                },
            };
            items.Add(otherDataGroup);
            #endregion

            #region Address
            var addressGroup = new NavigationGroup("Dirección (Oficinas):")
            {
                new MenuRow
                {
                    // All three address rows share MasterMenuItem.Address, so a handler keyed on
                    // Id cannot tell which line was tapped. Only the first row names an icon.
                    Id = MasterMenuItem.Address,
                    Title = "Av. Ejemplo # 100 - 1A ",
                    Icon = "fas-map-marker-alt",
                },
                new MenuRow
                {
                    Id = MasterMenuItem.Address,
                    Title = "Col. Ejemplo C.P. 00000",
                    Icon = "",
                },
                new MenuRow
                {
                    Id = MasterMenuItem.Address,
                    Title = "Ciudad Ejemplo, México",
                    Icon = "",
                },
            };
            items.Add(addressGroup);
            #endregion

            #region Phone
            var phoneGroup = new NavigationGroup("Teléfono de Atención")
            {
                new MenuRow
                {
                    Id = MasterMenuItem.Phone,
                    Title = "(000) 555 0100",
                    Icon = "fas-phone-volume",
                },
            };
            items.Add(phoneGroup);
            #endregion

            #region Mode
            var modeGroup = new NavigationGroup("Modo Oscuro")
            {
                new MenuRow
                {
                    Id = MasterMenuItem.Mode,
                    Title = "Activar/Desactivar",
                    Icon = "fas-moon",
                },
            };
            items.Add(modeGroup);
            #endregion

            #region Version
            var versionGroup = new NavigationGroup("Versión")
            {
                new MenuRow
                {
                    // Shows whatever string the caller passes; a null version leaves the title
                    // null.
                    Id = MasterMenuItem.Version,
                    Title = version,
                    Icon = "fas-info"
                }
            };
            items.Add(versionGroup);
            #endregion

            // A new list is built on every call, so each caller gets its own groups and rows.
            return items;
        }
    }
}
