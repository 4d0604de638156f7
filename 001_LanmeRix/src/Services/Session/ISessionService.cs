/*
 * Stores and reads the logged-in affiliate's session: credentials, profile, health measures,
 * Firebase token, medical unit and credential display data. SaveLoginSession takes the affiliate
 * number and password together with the server session, LogOut ends it, and values a user can
 * change, such as height, weight, BMI and pressures, have their own setters.
 */
using System;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Session
{
    public interface ISessionService
    {
        void SaveLoginSession(string affiliate, string password, AffiliateSession session);
        void SetRememberCredentials(bool remember);
        bool GetRememberCredentials();
        string GetAffiliationNumber();
        long GetGroup();
        string GetPassword();
        string GetName();
        string GetImageData();
        string GetEmail();
        DateTime GetBirthday();
        string GetGender();
        void SetIsDiabetic(bool isDiabetic);
        bool IsDiabetic();
        void SetHeight(double height);
        double GetHeight();
        void SetWeight(double weight);
        double GetWeight();
        void SetBMI(double bodyMassIndex);
        double GetBMI();
        void SetIsHipertense(bool isHipertense);
        bool IsHipertense();
        bool IsLoggedIn();
        void LogOut();
        double GetSystolicPressure();
        double GetDiastolicPressure();
        void SetSystolicPressure(double systolic);
        void SetDiastolicPressure(double diastolic);
        void SetFirebaseToken(string token);
        string GetFirebaseToken();
        /// <summary>
        /// Credential name, number and picture are set apart from the login name and number, so
        /// they can hold different values.
        /// </summary>
        void UpdateCredentialInfo(string name, string number, string pictureEncoded);
        string GetCredentialName();
        string GetCredentialNumber();
        string GetCredentialPicture();
        string GetMedicalUnit();
        string GetMedicalUnitName();
    }
}
