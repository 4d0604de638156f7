// Small working replacement of the app's backend API (see README): clinics, publications, loans,
// feedback and the violet point (survey and directory).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LanmeRix.Server
{
    internal partial class Backend
    {
        private object Clinics(JObject request)
        {
            Affiliate member = Member(request);
            return Rows(_data.Clinics
                .Where(c => c.Estado == 1)
                .Select(c => new { c.IdUnidad, c.Nombre, Unidad_De_Usuario = c.IdUnidad == member?.IdUnidad, c.Latitud, c.Longitud }),
                "No se encontraron unidades médicas.");
        }

        /// <summary>The app reads Unidad, Foto and Servicios without checking Error: never null.</summary>
        private object ClinicCard(JObject request)
        {
            long id = Number(request, "UnidadOri");
            Clinic c = FindClinic(id) ?? new Clinic { IdUnidad = (int)id, Nombre = "" };
            JObject card = Item(new
            {
                Unidad = new
                {
                    c.IdUnidad, c.Nombre, c.Responsable, c.Domicilio, c.Latitud, c.Longitud, Foto = c.Foto ?? Array.Empty<byte>(),
                    Horario_Visitas = c.HorarioVisitas, c.Estado, Unidad_De_Usuario = false,
                },
                c.Servicios,
            });
            if (FindClinic(id) == null)
            {
                card["Error"] = true;
                card["Mensaje"] = "No se encontró la unidad médica.";
            }
            return card;
        }

        /// <summary>Active children: 0 gives the sections, a section its categories.</summary>
        private object Catalogs(JObject request)
        {
            long parent = Number(request, "IdCatalogo");
            return Rows(_data.Catalogs
                .Where(c => c.Estado == 1 && c.IdCatalogoSup == parent)
                .Select(c => new { IDCATALOGO = c.IdCatalogo, IDCATALOGOSUP = c.IdCatalogoSup, VALOR = c.Valor, ICONO = c.Icono }),
                "No se encontraron temas.");
        }

        /// <summary>Active, approved posts of a category meant for this reader, newest first.</summary>
        private object Publications(JObject request)
        {
            long type = Number(request, "IdTipo"), category = Number(request, "IdCategoria");
            string sex = Number(request, "Genero") == 1 ? "F" : "M", birth = Text(request, "FechaNac") ?? "";
            int? age = DateTime.TryParseExact(birth.Length >= 10 ? birth.Substring(0, 10) : birth, "yyyy-MM-dd",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime born) ? Affiliate.AgeOf(born) : null;
            double height = Real(request, "Altura");
            double bmi = height > 0 ? Real(request, "Peso") / (height * height) : 0;
            bool hypertensive = Number(request, "EsHipertenso") == 1, diabetic = Number(request, "EsDiabetico") == 1;
            return Rows(_data.Publications
                .Where(p => p.Estado == 1 && p.Aprobada && p.IdCatTipo == type && p.IdCatCategoria == category
                    && (p.Sexo == null || p.Sexo == sex)
                    && (age == null || (age >= (p.EdadMin ?? 0) && age <= (p.EdadMax ?? 200))) && (p.ImcMin == null || bmi >= p.ImcMin)
                    && (!p.SoloHipertensos || hypertensive) && (!p.SoloDiabeticos || diabetic))
                .OrderByDescending(p => p.FechaHora)
                .Select(p => new
                {
                    IDPUBLICACION = p.IdPublicacion, TITULO = p.Titulo, CONTENIDO = p.Contenido, THUMBNAIL = p.Thumbnail,
                    FECHAHORA = p.FechaHora,
                }), "No se encontraron publicaciones.");
        }

        /// <summary>TipoArchivo 1 is the header image, 2 the image inside the content.</summary>
        private object PublicationImage(JObject request)
        {
            long id = Number(request, "IdPublicacion"), type = Number(request, "TipoArchivo");
            Publication p = _data.Publications.FirstOrDefault(x => x.IdPublicacion == id && x.Estado == 1);
            byte[] image = type == 1 ? p?.Encabezado : type == 2 ? p?.Imagen : null;
            if (image == null || image.Length == 0)
                return Fail("La publicación no tiene esa imagen.");
            return Item(new { IDPUBLICACION = id, ARCHIVO1 = image, FECHAHORA = p.FechaHora });
        }

        private object JobPositions(JObject request)
        {
            Affiliate member = Member(request);
            return Rows(_data.JobPositions
                .Where(j => j.NumAfi == member?.NumAfiliacion)
                .Join(_data.LoanTerms, j => j.CveConvenio, t => t.CveConvenio, (j, t) => new
                {
                    j.NumAfi, NombreAfiliado = member.FullName, j.RelacionLaboral, j.Dependencia, t.PeriodosGracia, t.Plazos,
                    t.Interes, t.InteresApertura, t.InteresFondoGarantia,
                }), "No se encontraron plazas de trabajo.");
        }

        /// <summary>Balance = note less the payments of the periods elapsed; only loans with one.</summary>
        private object Loans(JObject request)
        {
            Affiliate member = Member(request);
            return Rows(_data.Loans
                .Where(l => l.NumAfi == member?.NumAfiliacion)
                .Select(l => (l, periods: Math.Clamp((DateTime.Today - l.FechaInicio.Date).Days / l.DiasPeriodo, 0, l.Plazos),
                    j: _data.JobPositions.FirstOrDefault(x => x.Plaza == l.Plaza)))
                .Where(x => x.l.Pagare - x.l.PagoPeriodo * x.periods > 0)
                .Select(x => new
                {
                    x.l.NumAfi, SaldoActual = Math.Round(x.l.Pagare - x.l.PagoPeriodo * x.periods, 2),
                    FechaSaldo = x.l.FechaInicio.AddDays(x.periods * x.l.DiasPeriodo), x.l.Pagare, x.l.Cheque, x.l.PagoPeriodo,
                    FechaTermino = x.l.FechaInicio.AddDays(x.l.Plazos * x.l.DiasPeriodo), Dependencia = x.j?.Dependencia,
                }), "No tienes préstamos vigentes.");
        }

        private object MessageTypes(JObject request) => _data.MessageTypes;

        private object SendFeedback(JObject request)
        {
            Affiliate member = Member(request);
            string message = Text(request, "Mensaje"), email = Text(request, "Correo");
            MessageType type = _data.MessageTypes.FirstOrDefault(t => t.Key == Number(request, "TipoMensaje"));
            if (member == null || type == null)
                return Fail(member == null ? "El número de afiliación no existe." : "Debes seleccionar un tipo de mensaje válido.");
            if (string.IsNullOrWhiteSpace(message))
                return Fail("Debes ingresar el mensaje que recibiremos.");
            int folio = _data.Config.FirstFolio + _data.Feedbacks.Count;
            request["FOLIO"] = folio;
            request["FechaHora"] = DateTime.Now;
            _data.Feedbacks.Add(request);
            if (!string.IsNullOrWhiteSpace(email))
                Mail(email, $"Mensaje recibido, folio #{folio}", $"Recibimos tu {type.Value.ToLowerInvariant()}: {message}");
            return Item(new { FOLIO = folio });
        }

        private object SendSurvey(JObject request)
        {
            Affiliate member = FindAffiliate(Number(request, "NumAfi"));
            short[] answers = (request.GetValue("Respuestas", StringComparison.OrdinalIgnoreCase) as JArray)?
                .Select(t => short.TryParse((string)t, out short v) ? v : (short)0).ToArray();
            if (member == null)
                return Fail("El número de afiliación no existe.");
            if (answers == null || answers.Length != 16 || answers.Any(a => a <= 0))
                return Fail("Debes responder las 16 preguntas de la encuesta.");
            _data.Surveys.Add(request);
            return Done("La encuesta se guardó correctamente.");
        }

        private object VioletPoints(JObject request)
        {
            long city = Number(request, "Municipio");
            return Rows(_data.VioletPoints.Where(p => p.Estado == 1 && p.Municipio == city),
                "No se encontraron puntos violeta en este municipio.");
        }
    }
}
