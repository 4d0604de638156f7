// Small working replacement of the app's backend API (see README): accounts and the family list.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LanmeRix.Server
{
    internal partial class Backend
    {
        private const string Active = "active", Pending = "pending", Disabled = "disabled";
        private const string NoAccount = "El número de afiliación no tiene una cuenta registrada.";
        private const string WrongSerial = "El número de serie no corresponde a la credencial del afiliado.";
        private const string WrongEmail = "El correo electrónico no corresponde al registrado en la cuenta.";

        /// <summary>The activation link of the mails: the pending account with that token becomes active.</summary>
        public string Activate(string token)
        {
            Account account = _data.Accounts.FirstOrDefault(a => a.Status == Pending && token != null && a.ActivationToken == token);
            if (account == null)
                return "El enlace de activación no es válido o la cuenta ya fue activada.";
            account.Status = Active;
            account.ActivationToken = null;
            return "Tu cuenta ha sido activada. Ya puedes iniciar sesión en la aplicación.";
        }

        private static string AccountProblem(Account account) =>
            account == null ? NoAccount + " Crea tu cuenta para ingresar."
            : account.Status == Pending ? "Tu cuenta aún no ha sido activada. Revisa tu correo o solicita el reenvío de la activación."
            : account.Status == Disabled ? "Tu cuenta está deshabilitada. Solicita su reactivación."
            : null;

        private void SendActivation(Account account) =>
            Mail(account.Email, "Activa tu cuenta", $"Afiliado {account.NumAfiliacion}, tu contraseña es {account.Password}. " +
                $"Activa tu cuenta en {_baseUrl}ActivarCuenta?token={account.ActivationToken}");

        /// <summary>Checks number and password; too many wrong passwords disable the account.</summary>
        private object Login(JObject request)
        {
            Account account = FindAccount(request);
            string problem = AccountProblem(account);
            if (problem != null)
                return Fail(problem);
            if (account.Password != Text(request, "Password"))
            {
                int left = _data.Config.MaxFailedLogins - ++account.FailedLogins;
                if (left > 0)
                    return Fail("La contraseña es incorrecta. " + (left == 1 ? "Te queda 1 intento." : $"Te quedan {left} intentos."));
                account.Status = Disabled;
                return Fail("Tu cuenta ha sido deshabilitada por exceder los intentos permitidos. Solicita su reactivación.");
            }
            account.FailedLogins = 0;
            Affiliate a = FindAffiliate(account.NumAfiliacion);
            return Item(new
            {
                a.Nombre, ApellidoPaterno = a.Paterno, ApellidoMaterno = a.Materno, a.Grupo, ImagenAfiliado = a.Imagen,
                Correo = account.Email, FechaNacimiento = a.FechaNac, Genero = a.Sexo, UnidadMedica = a.IdUnidad.ToString(),
                NombreUnidadMedica = ClinicName(a.IdUnidad),
            });
        }

        /// <summary>Serial (0 = not given) and/or email must match; sets a temporary password.</summary>
        private object RecoverPassword(JObject request)
        {
            Account account = FindAccount(request);
            long serial = Number(request, "NumSerie");
            string email = Text(request, "Correo");
            string problem = AccountProblem(account);
            if (problem != null)
                return Fail(problem);
            if (serial == 0 && string.IsNullOrWhiteSpace(email))
                return Fail("Debes ingresar el número de serie y/o el correo electrónico.");
            if (serial != 0 && serial.ToString() != FindAffiliate(account.NumAfiliacion).NumSerie)
                return Fail(WrongSerial);
            if (!string.IsNullOrWhiteSpace(email) && !SameText(email, account.Email))
                return Fail(WrongEmail);
            account.Password = NewPassword();
            Mail(account.Email, "Recuperación de contraseña", $"Tu contraseña temporal es {account.Password}. Cámbiala al ingresar.");
            return Item(new { Correo = account.Email });
        }

        /// <summary>PasswordAnterior is the old password, PasswordActual the new one.</summary>
        private object ChangePassword(JObject request)
        {
            Account account = FindAccount(request);
            string oldPassword = Text(request, "PasswordAnterior"), newPassword = Text(request, "PasswordActual");
            string problem = AccountProblem(account);
            if (problem != null)
                return Fail(problem);
            if (account.Password != oldPassword)
                return Fail("La contraseña actual es incorrecta.");
            if (string.IsNullOrWhiteSpace(newPassword) || newPassword == oldPassword)
                return Fail("La contraseña nueva debe ser distinta de la actual.");
            account.Password = newPassword;
            return Done("Tu contraseña ha sido actualizada.");
        }

        /// <summary>Creates a pending account with a generated password and mails the activation link.</summary>
        private object Register(JObject request)
        {
            Affiliate affiliate = Member(request);
            string email = Text(request, "Email")?.Trim().ToLowerInvariant();
            if (affiliate == null)
                return Fail("El número de afiliación no existe.");
            if (!SameText(Text(request, "NumSerie"), affiliate.NumSerie))
                return Fail(WrongSerial);
            if (_data.Accounts.Any(a => a.NumAfiliacion == affiliate.NumAfiliacion))
                return Fail("El afiliado ya tiene una cuenta registrada.");
            if (string.IsNullOrWhiteSpace(email) || !email.Contains('@'))
                return Fail("Ingresa un correo electrónico válido.");
            if (_data.Accounts.Any(a => SameText(a.Email, email)))
                return Fail("El correo electrónico ya está registrado en otra cuenta.");
            var account = new Account
            {
                NumAfiliacion = affiliate.NumAfiliacion, Password = NewPassword(), Email = email, Status = Pending,
                Telefono = Text(request, "Telefono"), ActivationToken = Guid.NewGuid().ToString("N"),
            };
            _data.Accounts.Add(account);
            SendActivation(account);
            return Done($"Te enviamos un correo a {email} con tu contraseña y el enlace para activar tu cuenta.");
        }

        private object RequestActivation(JObject request)
        {
            string email = Text(request, "Correo");
            Account account = string.IsNullOrWhiteSpace(email) ? null : _data.Accounts.FirstOrDefault(a => SameText(a.Email, email));
            if (account == null)
                return Fail("No existe una cuenta registrada con ese correo electrónico.");
            if (account.Status != Pending)
                return Fail("La cuenta de ese correo ya fue activada.");
            SendActivation(account);
            return Done($"Te reenviamos el correo de activación a {account.Email}.");
        }

        /// <summary>A disabled account whose serial and email match becomes active again.</summary>
        private object Reactivate(JObject request)
        {
            Account account = FindAccount(request);
            if (account == null)
                return Fail(NoAccount);
            if (account.Status != Disabled)
                return Fail("Tu cuenta no está deshabilitada.");
            if (!SameText(Text(request, "NumSerie"), FindAffiliate(account.NumAfiliacion).NumSerie))
                return Fail(WrongSerial);
            if (!SameText(Text(request, "Correo"), account.Email))
                return Fail(WrongEmail);
            account.Status = Active;
            account.FailedLogins = 0;
            Mail(account.Email, "Cuenta reactivada", $"La cuenta del afiliado {account.NumAfiliacion} fue reactivada.");
            return Done("Tu cuenta ha sido reactivada. Ya puedes iniciar sesión.");
        }

        private object SaveFirebaseToken(JObject request)
        {
            Account account = FindAccount(request);
            string token = Text(request, "Token");
            if (account == null || string.IsNullOrWhiteSpace(token))
                return Fail(account == null ? NoAccount : "Falta el token de notificaciones.");
            account.FirebaseToken = token;
            return Done(Ok);
        }

        /// <summary>The titular and the members whose titular it is.</summary>
        private object Family(JObject request)
        {
            Affiliate titular = Member(request);
            return Rows(_data.Affiliates
                .Where(a => titular != null && (a == titular || a.Titular == titular.NumAfiliacion))
                .Select(a => new
                {
                    NombrePaciente = a.FullName, a.NumAfiliacion, a.Sexo, Edad = a.Age, ImagenAfiliado = a.Imagen,
                    NecesitaConfirmarContacto = NeedsConfirmation(a), a.Grupo, IdUnidadMedica = a.IdUnidad,
                    UnidadMedica = ClinicName(a.IdUnidad),
                }), "No se encontraron afiliados.");
        }
    }
}
