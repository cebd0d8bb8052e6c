using System.Drawing;

namespace AppShareImportListItem.Properties
{
    /// <summary>
    /// Imágenes del formulario, incrustadas desde la carpeta Resources (imágenes en blanco de relleno).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap logo { get { return Cargar("logo.png"); } }
        internal static Bitmap cargandoapp { get { return Cargar("cargandoapp.png"); } }
        internal static Bitmap cargandoapp1 { get { return Cargar("cargandoapp1.png"); } }

        private static Bitmap Cargar(string nombre)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream(nombre));
        }
    }
}
