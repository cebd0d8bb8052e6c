// Stand-in for the SharePoint client-side object model (Microsoft.SharePoint.Client), which no
// package registry here serves: only the members that AppShareImportListItem calls. It stands in
// for one SharePoint site kept in the XML file that the environment variable SHAREPOINT_SITE_FILE
// names (stubs/site.xml is a demo). ExecuteQuery is the round trip to that site: it fails as an
// unreachable site does when the context's URL is not the file's, and it stores what was queued
// by ListItem.Update and Field.Update. Credentials are taken as given; sign-in is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    public enum ClientAuthenticationMode
    {
        Default
    }

    public class WebRequestExecutor
    {
        public HttpWebRequest WebRequest { get; internal set; }
    }

    public class WebRequestEventArgs : EventArgs
    {
        public WebRequestExecutor WebRequestExecutor { get; internal set; }
    }

    public class ClientContext : IDisposable
    {
        private readonly Uri url;
        private readonly string archivo = Environment.GetEnvironmentVariable("SHAREPOINT_SITE_FILE");
        private readonly List<Action> pendientes = new List<Action>();
        private readonly List<FieldCollection> porCargar = new List<FieldCollection>();
        private XDocument sitio;
        private Web web;
        private bool desechado;

        public ClientContext(string webFullUrl)
        {
            url = new Uri(webFullUrl, UriKind.Absolute);
        }

        public ClientAuthenticationMode AuthenticationMode { get; set; }
        public ICredentials Credentials { get; set; }
        public event EventHandler<WebRequestEventArgs> ExecutingWebRequest;

        public Web Web
        {
            get { return web ?? (web = new Web(this, Sitio())); }
        }

        // The whole site is read from its file; only a field collection waits for the next
        // ExecuteQuery, as SharePoint's collections do, before it can be enumerated.
        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals)
        {
            FieldCollection campos = clientObject as FieldCollection;
            if (campos != null)
            {
                porCargar.Add(campos);
            }
        }

        public IEnumerable<T> LoadQuery<T>(IQueryable<T> clientObjects)
        {
            return clientObjects.ToList();
        }

        public void ExecuteQuery()
        {
            if (desechado)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
            string servicio = url.AbsoluteUri.TrimEnd('/') + "/_vti_bin/client.svc/ProcessQuery";
            ExecutingWebRequest?.Invoke(this, new WebRequestEventArgs { WebRequestExecutor = new WebRequestExecutor { WebRequest = WebRequest.CreateHttp(servicio) } });
            Sitio();
            porCargar.ForEach(campos => campos.Cargada = true);
            porCargar.Clear();
            Action[] lote = pendientes.ToArray();
            pendientes.Clear();
            try
            {
                foreach (Action accion in lote)
                {
                    accion();
                }
            }
            finally
            {
                if (lote.Length > 0)
                {
                    sitio.Save(archivo);
                }
            }
        }

        public void Dispose()
        {
            desechado = true;
        }

        internal void Pendiente(Action accion)
        {
            pendientes.Add(accion);
        }

        private XElement Sitio()
        {
            if (sitio == null && archivo != null && File.Exists(archivo))
            {
                sitio = XDocument.Load(archivo);
            }
            if (sitio == null || !string.Equals(url.AbsoluteUri.TrimEnd('/'), new Uri((string)sitio.Root.Attribute("Url")).AbsoluteUri.TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
            {
                throw new WebException("Unable to connect to the remote server " + url, WebExceptionStatus.ConnectFailure);
            }
            return sitio.Root;
        }
    }
}
