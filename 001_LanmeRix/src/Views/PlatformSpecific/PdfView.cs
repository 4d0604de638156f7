/*
 * A WebView carrying a bindable string Uri, default null, and an IsPDF flag, default false. The
 * class only stores these values and never sets the web view's source from Uri.
 */
using System;
using Xamarin.Forms;

namespace LanmeRix.Views.PlatformSpecific
{
    public class PdfView : WebView
    {
        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(string), typeof(PdfView), null, BindingMode.TwoWay);

        public bool IsPDF
        {
            get { return (bool)GetValue(IsPDFProperty); }
            set { SetValue(IsPDFProperty, value); }
        }

        public static readonly BindableProperty IsPDFProperty = BindableProperty.Create(nameof(IsPDF), typeof(bool), typeof(PdfView), false, BindingMode.TwoWay);

        public PdfView() : base()
        {
        }
    }
}
