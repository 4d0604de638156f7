/*
 * Numbers eleven medical sites from 1 to 11; no member is 0, so default(ClinicItem) matches none.
 */
namespace LanmeRix.Enums
{
    public enum ClinicItem
    {
        HospitalMexicali = 1,
        HospitalTijuana = 2,
        HospitalEnsenada = 3,
        ClinicaPeriferica = 4,
        ClinicaServiciosAmpliados = 5,
        ClinicaPalmas = 6,
        ClinicaMarianoMatamoros = 7,
        ClinicaSanFelipe = 8,
        ClinicaSanQuintin = 9,
        ClinicaTecate = 10,
        ClinicaRosarito = 11
    }
}
