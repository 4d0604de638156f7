/*
 * Six service menu entries, implicitly numbered 0 to 5 in order.
 */
namespace LanmeRix.Enums
{
    public enum YourServicesMenuItem
    {
        Appointments,
        ElectronicCredential,
        MedicalPrescription,
        SpecializedMedicines,
        Attentions,
        ClinicResults
    }
}
