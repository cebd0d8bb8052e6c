// Stand-in for the site, lists, items and users of the SharePoint client-side object model (see
// ClientContext.cs). They are read from the site file; a new or changed item is checked as
// SharePoint checks it when ExecuteQuery stores it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    public class Web
    {
        internal Web(ClientContext context, XElement sitio)
        {
            SiteUsers = new UserCollection(sitio.Elements("User").Select(u => new User(u)).ToList());
            Lists = new ListCollection(sitio.Elements("List").Select(l => new List(context, l, this)).ToList());
        }

        public ListCollection Lists { get; private set; }
        public UserCollection SiteUsers { get; private set; }
    }

    public class ListCollection : IEnumerable<List>
    {
        private readonly IList<List> listas;

        internal ListCollection(IList<List> listas)
        {
            this.listas = listas;
        }

        public List GetById(Guid id)
        {
            // An unknown id throws ArgumentException at once here. In CSOM, GetById only builds a
            // request, and the error comes from ExecuteQuery.
            List lista = listas.FirstOrDefault(l => l.Id == id) ?? throw new ArgumentException("List does not exist.");
            return lista.Copia();
        }

        public IEnumerator<List> GetEnumerator() { return listas.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class List
    {
        private readonly ClientContext context;
        private readonly XElement elemento;
        private readonly Web web;

        internal List(ClientContext context, XElement elemento, Web web)
        {
            this.context = context;
            this.elemento = elemento;
            this.web = web;
            Fields = new FieldCollection(elemento.Elements("Field").Select(f => Field.Crear(context, f)).ToList());
        }

        // GetById hands out a new List each time, whose fields are not loaded yet.
        internal List Copia()
        {
            return new List(context, elemento, web);
        }

        public Guid Id { get { return new Guid((string)elemento.Attribute("Id")); } }
        public string Title { get { return (string)elemento.Attribute("Title"); } }
        public FieldCollection Fields { get; private set; }

        public ListItemCollection GetItems(CamlQuery query)
        {
            IEnumerable<XElement> items = elemento.Elements("Item");
            // Only the first OrderBy FieldRef of the view is honoured; Where and RowLimit are
            // ignored. Values sort as text, so a Number field puts 10 before 9, where SharePoint
            // sorts numerically. The items are also readable without Load and ExecuteQuery, which
            // CSOM requires.
            XElement orden = string.IsNullOrEmpty(query.ViewXml) ? null : XElement.Parse(query.ViewXml).Descendants("OrderBy").Elements("FieldRef").FirstOrDefault();
            if (orden != null)
            {
                string nombre = (string)orden.Attribute("Name");
                items = items.OrderBy(i => (string)i.Attribute(nombre) ?? "", StringComparer.InvariantCultureIgnoreCase);
                if (string.Equals((string)orden.Attribute("Ascending"), "FALSE", StringComparison.OrdinalIgnoreCase))
                {
                    items = items.Reverse();
                }
            }
            return new ListItemCollection(items.Select(i => new ListItem(this, i)).ToList());
        }

        public ListItem AddItem(ListItemCreationInformation parameters)
        {
            // The creation information is never read. CSOM uses it, for example its FolderUrl, to
            // place the item, while here a new item is always added directly under the list.
            return new ListItem(this, null);
        }

        internal void Pendiente(XElement item, Dictionary<string, object> valores)
        {
            context.Pendiente(() => Guardar(item, valores));
        }

        private void Guardar(XElement item, Dictionary<string, object> valores)
        {
            foreach (var valor in valores)
            {
                Field campo = Fields.Campos.FirstOrDefault(f => f.InternalName == valor.Key) ?? throw new ArgumentException("Column '" + valor.Key + "' does not exist.");
                Validar(campo, Convert.ToString(valor.Value, CultureInfo.InvariantCulture));
            }
            if (item == null)
            {
                item = new XElement("Item", new XAttribute("ID", elemento.Elements("Item").Select(i => (int)i.Attribute("ID")).DefaultIfEmpty(0).Max() + 1));
                elemento.Add(item);
            }
            foreach (var valor in valores)
            {
                item.SetAttributeValue(valor.Key, Convert.ToString(valor.Value, CultureInfo.InvariantCulture));
            }
        }

        // An empty value clears the field. A lookup or user value is "id;#title" (pairs joined
        // with ";#" for LookupMulti) whose id names an item of the lookup list or a site user.
        private void Validar(Field campo, string valor)
        {
            double numero;
            DateTime fecha;
            bool valido = true;
            string tipo = campo.TypeAsString;
            if (valor == string.Empty)
            {
                return;
            }
            if (tipo == "Number")
            {
                valido = double.TryParse(valor, NumberStyles.Float, CultureInfo.InvariantCulture, out numero);
            }
            else if (tipo == "DateTime")
            {
                valido = DateTime.TryParseExact(valor, new[] { "yyyy-MM-ddTHH:mm:ssZ", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out fecha);
            }
            else if (tipo == "Lookup" || tipo == "LookupMulti" || tipo == "User")
            {
                IEnumerable<string> ids = tipo == "User"
                    ? web.SiteUsers.Select(u => u.Id.ToString(CultureInfo.InvariantCulture))
                    : web.Lists.GetById(new Guid(((FieldLookup)campo).LookupList)).GetItems(new CamlQuery()).Select(i => i["ID"].ToString());
                string[] partes = valor.Split(new[] { ";#" }, StringSplitOptions.None);
                valido = partes.Length % 2 == 0 && (partes.Length == 2 || tipo == "LookupMulti")
                    && partes.Where((parte, n) => n % 2 == 0).All(ids.Contains);
            }
            if (!valido)
            {
                throw new ArgumentException("Invalid " + tipo + " value for column '" + campo.InternalName + "': " + valor);
            }
        }
    }

    public class ListItemCreationInformation
    {
    }

    public class CamlQuery
    {
        public string ViewXml { get; set; }
    }

    public class ListItemCollection : IEnumerable<ListItem>
    {
        private readonly IList<ListItem> items;

        internal ListItemCollection(IList<ListItem> items)
        {
            this.items = items;
        }

        public int Count { get { return items.Count; } }
        public IEnumerator<ListItem> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ListItem
    {
        private readonly List lista;
        private readonly XElement elemento;
        private readonly Dictionary<string, object> valores = new Dictionary<string, object>();

        internal ListItem(List lista, XElement elemento)
        {
            this.lista = lista;
            this.elemento = elemento;
        }

        public object this[string fieldName]
        {
            // Values are read straight from the stored attribute. In CSOM, reading a field of an
            // item that was not loaded and fetched with ExecuteQuery throws instead.
            get { return valores.TryGetValue(fieldName, out object valor) ? valor : (string)elemento?.Attribute(fieldName); }
            set { valores[fieldName] = value; }
        }

        public void Update()
        {
            lista.Pendiente(elemento, new Dictionary<string, object>(valores));
        }
    }

    public class UserCollection : IQueryable<User>
    {
        private readonly IQueryable<User> usuarios;

        internal UserCollection(IList<User> usuarios)
        {
            this.usuarios = usuarios.AsQueryable();
        }

        public Type ElementType { get { return usuarios.ElementType; } }
        public Expression Expression { get { return usuarios.Expression; } }
        public IQueryProvider Provider { get { return usuarios.Provider; } }
        public IEnumerator<User> GetEnumerator() { return usuarios.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class User
    {
        private readonly XElement elemento;

        internal User(XElement elemento)
        {
            this.elemento = elemento;
        }

        public int Id { get { return (int)elemento.Attribute("Id"); } }
        public string Title { get { return (string)elemento.Attribute("Title"); } }
        public bool IsSiteAdmin { get { return (bool?)elemento.Attribute("IsSiteAdmin") ?? false; } }
    }
}
