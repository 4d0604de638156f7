using System;

using Plugin.Settings.Abstractions;

using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Session
{
    public class SessionService : ISessionService
    {
        readonly ISettings _settings;
        static readonly object ThisLock = new object();

        public SessionService(ISettings settings)
        {
            _settings = settings;
        }

        public void SaveLoginSession(string affiliateNumber, string password, AffiliateSession session)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("IsUserLoggedIn", true, "group.mx.gob.drasanix");
                _settings.AddOrUpdateValue("AffiliateNumber", affiliateNumber, "group.mx.gob.drasanix");
                if (GetRememberCredentials())
                    _settings.AddOrUpdateValue("Password", password, "group.mx.gob.drasanix");
                _settings.AddOrUpdateValue("Group", session.Grupo, "group.mx.gob.drasanix");
                _settings.AddOrUpdateValue("Name", $"{session.Nombre} {session.ApellidoPaterno} {session.ApellidoMaterno}", "group.mx.gob.drasanix");
                _settings.AddOrUpdateValue("Email", session.Correo, "group.mx.gob.drasanix");
                _settings.AddOrUpdateValue("Picture", session.ImagenAfiliado, "group.mx.gob.drasanix");

                _settings.AddOrUpdateValue("Birthday", session.FechaNacimiento, "group.mx.gob.drasanix");
                _settings.AddOrUpdateValue("Gender", session.Genero, "group.mx.gob.drasanix");
                
                _settings.AddOrUpdateValue("MedicalUnit", session.UnidadMedica, "group.mx.gob.drasanix");
                _settings.AddOrUpdateValue("MedicalUnitName", session.NombreUnidadMedica, "group.mx.gob.drasanix");
            }
        }

        public void SetFirebaseToken(string token)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("auth_firebase_token", token, "group.mx.gob.drasanix");
            }
        }

        public string GetFirebaseToken()
        {
            lock (ThisLock)
            {
                var token = _settings.GetValueOrDefault("auth_firebase_token", string.Empty, "group.mx.gob.drasanix");
                return token;
            }
        }

        public string GetAffiliationNumber()
        {
            lock (ThisLock)
            {
                var affiliateNumber = _settings.GetValueOrDefault("AffiliateNumber", string.Empty, "group.mx.gob.drasanix");
                return affiliateNumber;
            }
        }

        public string GetPassword()
        {
            lock (ThisLock)
            {
                var password = _settings.GetValueOrDefault("Password", string.Empty, "group.mx.gob.drasanix");
                return password;
            }
        }

        public bool GetRememberCredentials()
        {
            lock (ThisLock)
            {
                var shouldRememberCredentials = _settings.GetValueOrDefault("ShouldRememberCredentials", false, "group.mx.gob.drasanix");
                return shouldRememberCredentials;
            }
        }

        public long GetGroup()
        {
            lock (ThisLock)
            {
                var group = _settings.GetValueOrDefault("Group", 0L, "group.mx.gob.drasanix");
                return group;
            }
        }

        public string GetName()
        {
            lock (ThisLock)
            {
                var name = _settings.GetValueOrDefault("Name", string.Empty, "group.mx.gob.drasanix");
                return name;
            }
        }

        public string GetImageData()
        {
            lock (ThisLock)
            {
                var imageData = _settings.GetValueOrDefault("Picture", string.Empty, "group.mx.gob.drasanix");
                return imageData;
            }
        }

        public string GetEmail()
        {
            lock (ThisLock)
            {
                var email = _settings.GetValueOrDefault("Email", string.Empty, "group.mx.gob.drasanix");
                return email;
            }
        }

        public DateTime GetBirthday()
        {
            lock (ThisLock)
            {
                var birthday = _settings.GetValueOrDefault("Birthday", DateTime.Now, "group.mx.gob.drasanix");
                return birthday;
            }
        }

        public string GetGender()
        {
            lock (ThisLock)
            {
                var gender = _settings.GetValueOrDefault("Gender", string.Empty, "group.mx.gob.drasanix");
                return gender;
            }
        }

        public void SetIsDiabetic(bool isDiabetic)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("Diabetic", isDiabetic, "group.mx.gob.drasanix");
            }
        }

        public bool IsDiabetic()
        {
            lock (ThisLock)
            {
                var isDiabetic = _settings.GetValueOrDefault("Diabetic", false, "group.mx.gob.drasanix");
                return isDiabetic;
            }
        }

        public void SetIsHipertense(bool isHipertense)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("Hipertense", isHipertense, "group.mx.gob.drasanix");
            }
        }

        public bool IsHipertense()
        {
            lock (ThisLock)
            {
                var isHipertense = _settings.GetValueOrDefault("Hipertense", false, "group.mx.gob.drasanix");
                return isHipertense;
            }
        }

        public void SetRememberCredentials(bool remember)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("ShouldRememberCredentials", remember, "group.mx.gob.drasanix");
                if (remember == false)
                {
                    _settings.Remove("AffiliateNumber", "group.mx.gob.drasanix");
                    _settings.Remove("Password", "group.mx.gob.drasanix");
                }
            }
        }

        public void SetHeight(double height)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("Height", height, "group.mx.gob.drasanix");
            }
        }

        public double GetHeight()
        {
            lock (ThisLock)
            {
                var height = _settings.GetValueOrDefault("Height", 0.00, "group.mx.gob.drasanix");
                return height;
            }
        }

        public void SetWeight(double weight)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("Weight", weight, "group.mx.gob.drasanix");
            }
        }

        public double GetWeight()
        {
            lock (ThisLock)
            {
                var weight = _settings.GetValueOrDefault("Weight", 0.00, "group.mx.gob.drasanix");
                return weight;
            }
        }

        public void SetBMI(double bodyMassIndex)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("Bmi", bodyMassIndex, "group.mx.gob.drasanix");
            }
        }

        public double GetBMI()
        {
            lock (ThisLock)
            {
                var bodyMasIndex = _settings.GetValueOrDefault("Bmi", 0.00, "group.mx.gob.drasanix");
                return bodyMasIndex;
            }
        }

        public double GetSystolicPressure()
        {
            lock (ThisLock)
            {
                var systolic = _settings.GetValueOrDefault("auth_affiliate_systolic", 0.00, "group.mx.gob.drasanix");
                return systolic;
            }
        }

        public double GetDiastolicPressure()
        {
            lock (ThisLock)
            {
                var diastolic = _settings.GetValueOrDefault("auth_affiliate_diastolic", 0.00, "group.mx.gob.drasanix");
                return diastolic;
            }
        }

        public void SetSystolicPressure(double systolic)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("auth_affiliate_systolic", systolic, "group.mx.gob.drasanix");
            }
        }

        public void SetDiastolicPressure(double diastolic)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("auth_affiliate_diastolic", diastolic, "group.mx.gob.drasanix");
            }
        }

        public bool IsLoggedIn()
        {
            lock (ThisLock)
            {
                var isLoggedIn = _settings.GetValueOrDefault("IsUserLoggedIn", false, "group.mx.gob.drasanix");
                return isLoggedIn;
            }
        }

        public void LogOut()
        {
            lock (ThisLock)
            {
                //No borramos las opciones de credenciales recordadas porque el usuario puede seguir queriendo recordar
                //sus credenciales aunque haya cerrado sesión
                _settings.Remove("IsUserLoggedIn", "group.mx.gob.drasanix");
                _settings.Remove("Name", "group.mx.gob.drasanix");
                _settings.Remove("Email", "group.mx.gob.drasanix");
                _settings.Remove("Picture", "group.mx.gob.drasanix");
                _settings.Remove("Group", "group.mx.gob.drasanix");
                _settings.Remove("Diabetic", "group.mx.gob.drasanix");
                _settings.Remove("Weight", "group.mx.gob.drasanix");
                _settings.Remove("Height", "group.mx.gob.drasanix");
                _settings.Remove("Bmi", "group.mx.gob.drasanix");
                _settings.Remove("Birthday", "group.mx.gob.drasanix");
                _settings.Remove("Gender", "group.mx.gob.drasanix");
                _settings.Remove("Hipertense", "group.mx.gob.drasanix");
                _settings.Remove("auth_affiliate_systolic", "group.mx.gob.drasanix");
                _settings.Remove("auth_affiliate_diastolic", "group.mx.gob.drasanix");
                _settings.Remove("CredentialName", "group.mx.gob.drasanix");
                _settings.Remove("CredentialAffiliateNumber", "group.mx.gob.drasanix");
                _settings.Remove("CredentialPicture", "group.mx.gob.drasanix");
                _settings.Remove("MedicalUnit", "group.mx.gob.drasanix");
                _settings.Remove("MedicalUnitName", "group.mx.gob.drasanix");
            }
        }

        public void UpdateCredentialInfo(string name, string number, string pictureEncoded)
        {
            lock (ThisLock)
            {
                _settings.AddOrUpdateValue("CredentialName", name, "group.mx.gob.drasanix");
                _settings.AddOrUpdateValue("CredentialAffiliateNumber", number, "group.mx.gob.drasanix");
                _settings.AddOrUpdateValue("CredentialPicture", pictureEncoded, "group.mx.gob.drasanix");
            }
        }

        public string GetCredentialName()
        {
            lock (ThisLock)
            {
                var imageData = _settings.GetValueOrDefault("CredentialName", string.Empty, "group.mx.gob.drasanix");
                return imageData;
            }
        }

        public string GetCredentialNumber()
        {
            lock (ThisLock)
            {
                var imageData = _settings.GetValueOrDefault("CredentialAffiliateNumber", string.Empty, "group.mx.gob.drasanix");
                return imageData;
            }
        }

        public string GetCredentialPicture()
        {
            lock (ThisLock)
            {
                var imageData = _settings.GetValueOrDefault("CredentialPicture", string.Empty, "group.mx.gob.drasanix");
                return imageData;
            }
        }

        public string GetMedicalUnit()
        {
            lock (ThisLock)
            {
                var medicalUnit = _settings.GetValueOrDefault("MedicalUnit", string.Empty, "group.mx.gob.drasanix");
                return medicalUnit;
            }
        }

        public string GetMedicalUnitName()
        {
            lock (ThisLock)
            {
                var medicalUnit = _settings.GetValueOrDefault("MedicalUnitName", string.Empty, "group.mx.gob.drasanix");
                return medicalUnit;
            }
        }
    }
}
