/*
 * A page that holds a PDF report given to it as bytes. On each button click it wraps the bytes in
 * a stream and passes it to the PDF plugin, which saves it under a fixed name and opens it inside
 * the app.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.XamarinFormsSaveOpenPDFPackage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.AffiliateServices.Disabilities
{
    public partial class MyDisability : ContentPage
    {
        /// <summary>
        /// Report bytes passed in by the caller. They are read again on every click, so repeated
        /// taps show the same document.
        /// </summary>
        byte[] _reporte;
        public MyDisability (byte[] reporte)
		{
			InitializeComponent ();
            _reporte = reporte;
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            await MostrarPDF();
        }

        public async Task MostrarPDF()
        {
            MemoryStream memStream = new MemoryStream();
            using (MemoryStream reportStream = new MemoryStream(_reporte))
            {
                // This copies the empty memStream into reportStream, which leaves the report bytes as
                // they are.
                await memStream.CopyToAsync(reportStream);
                // The stream is disposed once this call returns, because it sits inside the using
                // block.
                await CrossXamarinFormsSaveOpenPDFPackage.Current.SaveAndView("Mi Incapacidad.pdf", "application/pdf", reportStream, PDFOpenContext.InApp);
            }
        }
    }
}
