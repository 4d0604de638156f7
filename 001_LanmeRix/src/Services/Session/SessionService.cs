/*
 * Keeps the signed-in affiliate's session data, remembered credentials and health figures in the
 * injected ISettings store, all under the file named by PreferencesConstants.PrefsFile. Every read
 * and write takes one static lock, so calls from any instance or thread are serialized.
 * SaveLoginSession writes the login data, and the getters return typed defaults (empty string,
 * false, zero) when a key is absent. LogOut removes session keys but keeps the remember flag,
 * stored number and password. The remember flag must be set before SaveLoginSession for the
 * password to be kept.
 */
using System;

using Plugin.Settings.Abstractions;

using LanmeRix.Constants;

using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Session
{
    public class SessionService : ISessionService
    {
        readonly ISettings _settings;
        /// <summary>
        /// Static, so every SessionService instance shares it, and each accessor holds it for its
        /// whole read or write.
        /// </summary>
        static readonly object ThisLock = new object();

        public SessionService(ISettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// The affiliate number is written on every login regardless of the remember flag; only the
        /// password depends on it.
        /// </summary>
        public void SaveLoginSession(string affiliateNumber, string password, AffiliateSession session)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue(PreferencesConstants.IsUserLoggedIn, true, PreferencesConstants.PrefsFile);
                _settings.AddOrUpdateValue(PreferencesConstants.AffiliateNumber, affiliateNumber, PreferencesConstants.PrefsFile);
                // Reads the flag while already holding ThisLock. C# locks are reentrant on the
                // same thread, so this does not block.
                if (GetRememberCredentials())
                    _settings.AddOrUpdateValue(PreferencesConstants.Password, password, PreferencesConstants.PrefsFile);
                _settings.AddOrUpdateValue(PreferencesConstants.Group, session.Grupo, PreferencesConstants.PrefsFile);
                // Joins the three name parts with spaces. A null part becomes empty, so a first
                // name A, surnames B and null store "A B ".
                _settings.AddOrUpdateValue(PreferencesConstants.Name, $"{session.Nombre} {session.ApellidoPaterno} {session.ApellidoMaterno}", PreferencesConstants.PrefsFile);
                _settings.AddOrUpdateValue(PreferencesConstants.Email, session.Correo, PreferencesConstants.PrefsFile);
                _settings.AddOrUpdateValue(PreferencesConstants.Picture, session.ImagenAfiliado, PreferencesConstants.PrefsFile);

                _settings.AddOrUpdateValue(PreferencesConstants.Birthday, session.FechaNacimiento, PreferencesConstants.PrefsFile);
                _settings.AddOrUpdateValue(PreferencesConstants.Gender, session.Genero, PreferencesConstants.PrefsFile);
                
                _settings.AddOrUpdateValue(PreferencesConstants.MedicalUnit, session.UnidadMedica, PreferencesConstants.PrefsFile);
                _settings.AddOrUpdateValue(PreferencesConstants.MedicalUnitName, session.NombreUnidadMedica, PreferencesConstants.PrefsFile);
            }
        }

        public void SetFirebaseToken(string token)
        {
            lock (ThisLock)
            {
                // The token is not among the keys LogOut removes, so it survives logging out.
                _settings.AddOrUpdateValue(PreferencesConstants.FirebaseToken, token, PreferencesConstants.PrefsFile);
            }
        }

        public string GetFirebaseToken()
        {
            lock (ThisLock)
            {
                // An absent token reads as an empty string, the same as a stored empty one.
                var token = _settings.GetValueOrDefault(PreferencesConstants.FirebaseToken, string.Empty, PreferencesConstants.PrefsFile);
                return token;
            }
        }

        public string GetAffiliationNumber()
        {
            lock (ThisLock)
            {
                // The number is written on every login but removed only by
                // SetRememberCredentials(false), so after LogOut this can still return the last
                // user's number.
                var affiliateNumber = _settings.GetValueOrDefault(PreferencesConstants.AffiliateNumber, string.Empty, PreferencesConstants.PrefsFile);
                return affiliateNumber;
            }
        }

        public string GetPassword()
        {
            lock (ThisLock)
            {
                // Empty when no password was saved, which happens whenever remember-credentials
                // was off at login or was later turned off.
                var password = _settings.GetValueOrDefault(PreferencesConstants.Password, string.Empty, PreferencesConstants.PrefsFile);
                return password;
            }
        }

        public bool GetRememberCredentials()
        {
            lock (ThisLock)
            {
                // Defaults to false, so until the user opts in the password is never stored.
                var shouldRememberCredentials = _settings.GetValueOrDefault(PreferencesConstants.RememberCredentials, false, PreferencesConstants.PrefsFile);
                return shouldRememberCredentials;
            }
        }

        public long GetGroup()
        {
            lock (ThisLock)
            {
                // Read with the long overload and defaults to 0 when missing, as after LogOut.
                var group = _settings.GetValueOrDefault(PreferencesConstants.Group, 0L, PreferencesConstants.PrefsFile);
                return group;
            }
        }

        public string GetName()
        {
            lock (ThisLock)
            {
                // Returns the single combined name built in SaveLoginSession, not its separate
                // parts.
                var name = _settings.GetValueOrDefault(PreferencesConstants.Name, string.Empty, PreferencesConstants.PrefsFile);
                return name;
            }
        }

        public string GetImageData()
        {
            lock (ThisLock)
            {
                // Returns the stored string from the session's picture field as is; nothing is
                // decoded here.
                var imageData = _settings.GetValueOrDefault(PreferencesConstants.Picture, string.Empty, PreferencesConstants.PrefsFile);
                return imageData;
            }
        }

        public string GetEmail()
        {
            lock (ThisLock)
            {
                var email = _settings.GetValueOrDefault(PreferencesConstants.Email, string.Empty, PreferencesConstants.PrefsFile);
                return email;
            }
        }

        public DateTime GetBirthday()
        {
            lock (ThisLock)
            {
                // With no stored birthday, as after LogOut, this returns the current moment rather
                // than a fixed sentinel, so callers cannot tell a missing value from today.
                var birthday = _settings.GetValueOrDefault(PreferencesConstants.Birthday, DateTime.Now, PreferencesConstants.PrefsFile);
                return birthday;
            }
        }

        public string GetGender()
        {
            lock (ThisLock)
            {
                // Gender is whatever string the session supplied; no mapping is applied.
                var gender = _settings.GetValueOrDefault(PreferencesConstants.Gender, string.Empty, PreferencesConstants.PrefsFile);
                return gender;
            }
        }

        public void SetIsDiabetic(bool isDiabetic)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue(PreferencesConstants.Diabetic, isDiabetic, PreferencesConstants.PrefsFile);
            }
        }

        public bool IsDiabetic()
        {
            lock (ThisLock)
            {
                // Health flags default to false, so a missing flag and a stored false read the
                // same.
                var isDiabetic = _settings.GetValueOrDefault(PreferencesConstants.Diabetic, false, PreferencesConstants.PrefsFile);
                return isDiabetic;
            }
        }

        public void SetIsHipertense(bool isHipertense)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue(PreferencesConstants.Hipertense, isHipertense, PreferencesConstants.PrefsFile);
            }
        }

        public bool IsHipertense()
        {
            lock (ThisLock)
            {
                var isHipertense = _settings.GetValueOrDefault(PreferencesConstants.Hipertense, false, PreferencesConstants.PrefsFile);
                return isHipertense;
            }
        }

        public void SetRememberCredentials(bool remember)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue(PreferencesConstants.RememberCredentials, remember, PreferencesConstants.PrefsFile);
                // Turning remembering off also drops the saved number and password, so
                // GetAffiliationNumber and GetPassword return empty until the next login writes
                // the number again.
                if (remember == false)
                {
                    _settings.Remove(PreferencesConstants.AffiliateNumber, PreferencesConstants.PrefsFile);
                    _settings.Remove(PreferencesConstants.Password, PreferencesConstants.PrefsFile);
                }
            }
        }

        public void SetHeight(double height)
        {
            lock (ThisLock)
            {
                // Height and weight are stored without units or range checks; any double,
                // including zero or negatives, is kept.
                _settings.AddOrUpdateValue(PreferencesConstants.Height, height, PreferencesConstants.PrefsFile);
            }
        }

        public double GetHeight()
        {
            lock (ThisLock)
            {
                // Height, weight, BMI and both pressures default to 0.00 when unset, which cannot
                // be told apart from a stored zero.
                var height = _settings.GetValueOrDefault(PreferencesConstants.Height, 0.00, PreferencesConstants.PrefsFile);
                return height;
            }
        }

        public void SetWeight(double weight)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue(PreferencesConstants.Weight, weight, PreferencesConstants.PrefsFile);
            }
        }

        public double GetWeight()
        {
            lock (ThisLock)
            {
                var weight = _settings.GetValueOrDefault(PreferencesConstants.Weight, 0.00, PreferencesConstants.PrefsFile);
                return weight;
            }
        }

        /// <summary>
        /// Stored as given. It is not derived from the stored height and weight here, so keeping
        /// the three consistent falls to the caller.
        /// </summary>
        public void SetBMI(double bodyMassIndex)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue(PreferencesConstants.Bmi, bodyMassIndex, PreferencesConstants.PrefsFile);
            }
        }

        public double GetBMI()
        {
            lock (ThisLock)
            {
                var bodyMasIndex = _settings.GetValueOrDefault(PreferencesConstants.Bmi, 0.00, PreferencesConstants.PrefsFile);
                return bodyMasIndex;
            }
        }

        public double GetSystolicPressure()
        {
            lock (ThisLock)
            {
                var systolic = _settings.GetValueOrDefault(PreferencesConstants.Systolic, 0.00, PreferencesConstants.PrefsFile);
                return systolic;
            }
        }

        public double GetDiastolicPressure()
        {
            lock (ThisLock)
            {
                var diastolic = _settings.GetValueOrDefault(PreferencesConstants.Diastolic, 0.00, PreferencesConstants.PrefsFile);
                return diastolic;
            }
        }

        /// <summary>
        /// Systolic and diastolic are separate keys, so recording one reading takes both setters.
        /// </summary>
        public void SetSystolicPressure(double systolic)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue(PreferencesConstants.Systolic, systolic, PreferencesConstants.PrefsFile);
            }
        }

        public void SetDiastolicPressure(double diastolic)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue(PreferencesConstants.Diastolic, diastolic, PreferencesConstants.PrefsFile);
            }
        }

        public bool IsLoggedIn()
        {
            lock (ThisLock)
            {
                // Only SaveLoginSession sets this key and only LogOut removes it, so it reflects
                // whichever of the two ran last.
                var isLoggedIn = _settings.GetValueOrDefault(PreferencesConstants.IsUserLoggedIn, false, PreferencesConstants.PrefsFile);
                return isLoggedIn;
            }
        }

        public void LogOut()
        {
            lock (ThisLock)
            {
                //No borramos las opciones de credenciales recordadas porque el usuario puede seguir queriendo recordar
                //sus credenciales aunque haya cerrado sesión
                _settings.Remove(PreferencesConstants.IsUserLoggedIn, PreferencesConstants.PrefsFile);
                // Removal is key by key, so a key added to SaveLoginSession is only cleared here
                // if it is also listed.
                _settings.Remove(PreferencesConstants.Name, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Email, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Picture, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Group, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Diabetic, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Weight, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Height, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Bmi, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Birthday, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Gender, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Hipertense, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Systolic, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.Diastolic, PreferencesConstants.PrefsFile);
                // The credential card fields written by UpdateCredentialInfo are cleared too, so
                // their getters return empty until it is called again.
                _settings.Remove(PreferencesConstants.CredentialName, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.CredentialAffiliateNumber, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.CredentialPicture, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.MedicalUnit, PreferencesConstants.PrefsFile);
                _settings.Remove(PreferencesConstants.MedicalUnitName, PreferencesConstants.PrefsFile);
            }
        }

        /// <summary>
        /// Stored apart from the login session fields; SaveLoginSession never fills these, so they
        /// stay empty until this is called.
        /// </summary>
        public void UpdateCredentialInfo(string name, string number, string pictureEncoded)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue(PreferencesConstants.CredentialName, name, PreferencesConstants.PrefsFile);
                _settings.AddOrUpdateValue(PreferencesConstants.CredentialAffiliateNumber, number, PreferencesConstants.PrefsFile);
                _settings.AddOrUpdateValue(PreferencesConstants.CredentialPicture, pictureEncoded, PreferencesConstants.PrefsFile);
            }
        }

        public string GetCredentialName()
        {
            lock (ThisLock)
            {
                var credentialName = _settings.GetValueOrDefault(PreferencesConstants.CredentialName, string.Empty, PreferencesConstants.PrefsFile);
                return credentialName;
            }
        }

        public string GetCredentialNumber()
        {
            lock (ThisLock)
            {
                var credentialNumber = _settings.GetValueOrDefault(PreferencesConstants.CredentialAffiliateNumber, string.Empty, PreferencesConstants.PrefsFile);
                return credentialNumber;
            }
        }

        public string GetCredentialPicture()
        {
            lock (ThisLock)
            {
                var imageData = _settings.GetValueOrDefault(PreferencesConstants.CredentialPicture, string.Empty, PreferencesConstants.PrefsFile);
                return imageData;
            }
        }

        public string GetMedicalUnit()
        {
            lock (ThisLock)
            {
                // Medical unit values come only from SaveLoginSession, so they are empty before a
                // login and after LogOut.
                var medicalUnit = _settings.GetValueOrDefault(PreferencesConstants.MedicalUnit, string.Empty, PreferencesConstants.PrefsFile);
                return medicalUnit;
            }
        }

        public string GetMedicalUnitName()
        {
            lock (ThisLock)
            {
                var medicalUnitName = _settings.GetValueOrDefault(PreferencesConstants.MedicalUnitName, string.Empty, PreferencesConstants.PrefsFile);
                return medicalUnitName;
            }
        }
    }
}
