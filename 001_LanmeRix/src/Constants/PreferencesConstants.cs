/*
 * Names the preferences store and the keys for each stored session, profile, health, push token
 * and credential value.
 */
namespace LanmeRix.Constants
{
    public static class PreferencesConstants
    {
        /// <summary>
        /// This is the store's name rather than a key.
        /// </summary>
        public const string PrefsFile = "group.mx.gob.drasanix";
        public const string IsUserLoggedIn = "IsUserLoggedIn";
        public const string Name = "Name";
        public const string Password = "Password";
        public const string Diabetic = "Diabetic";
        public const string RememberCredentials = "ShouldRememberCredentials";
        public const string AffiliateNumber = "AffiliateNumber";
        public const string Group = "Group";
        public const string Picture = "Picture";
        public const string Email = "Email";
        public const string Height = "Height";
        public const string Weight = "Weight";
        public const string Bmi = "Bmi";
        public const string Birthday = "Birthday";
        public const string Gender = "Gender";
        public const string Hipertense = "Hipertense";
        /// <summary>
        /// These three keys differ from their constant names; stored data follows the string value,
        /// so renaming the constant is harmless but changing the string loses earlier entries.
        /// </summary>
        public const string Systolic = "auth_affiliate_systolic";
        public const string Diastolic = "auth_affiliate_diastolic";
        public const string FirebaseToken = "auth_firebase_token";
        
        /// <summary>
        /// Credential keys are separate from Name, AffiliateNumber and Picture, so the two sets can
        /// hold different values.
        /// </summary>
        public const string CredentialName = "CredentialName";
        public const string CredentialAffiliateNumber = "CredentialAffiliateNumber";
        public const string CredentialPicture = "CredentialPicture";
        public const string MedicalUnit = "MedicalUnit";
        public const string MedicalUnitName = "MedicalUnitName";
    }
}
