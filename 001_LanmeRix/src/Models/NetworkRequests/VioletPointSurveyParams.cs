/*
 * Survey submission: the affiliate number as an int, the registration time as a long, and the
 * answers as shorts.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class VioletPointSurveyParams : BaseParams
    {
        public int NumAfi { get; set; }
        public long FechaHoraReg { get; set; }
        public short[] Respuestas { get; set; }
    }
}
