// Stand-in for the fields of the SharePoint client-side object model (see ClientContext.cs),
// read from the site file's <Field> elements. As in SharePoint, a LookupMulti field has
// FieldTypeKind Lookup and TypeAsString "LookupMulti".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    public enum FieldType
    {
        Counter,
        Text,
        Number,
        DateTime,
        Choice,
        MultiChoice,
        Lookup,
        User,
        Computed,
        Attachments,
        Guid
    }

    public class FieldCollection : IEnumerable<Field>
    {
        private readonly IList<Field> campos;

        internal FieldCollection(IList<Field> campos)
        {
            this.campos = campos;
        }

        internal bool Cargada { get; set; }
        internal IList<Field> Campos { get { return campos; } }

        public IEnumerator<Field> GetEnumerator()
        {
            if (!Cargada)
            {
                throw new InvalidOperationException("The field collection has not been loaded: call Load and ExecuteQuery first.");
            }
            return campos.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Field
    {
        private readonly ClientContext context;
        internal readonly XElement elemento;

        internal Field(ClientContext context, XElement elemento)
        {
            this.context = context;
            this.elemento = elemento;
            ReadOnlyField = Atributo("ReadOnly");
        }

        internal static Field Crear(ClientContext context, XElement elemento)
        {
            switch ((string)elemento.Attribute("Type"))
            {
                case "Lookup":
                case "LookupMulti":
                    return new FieldLookup(context, elemento);
                case "Choice":
                    return new FieldChoice(context, elemento);
                case "MultiChoice":
                    return new FieldMultiChoice(context, elemento);
                default:
                    return new Field(context, elemento);
            }
        }

        public bool Hidden { get { return Atributo("Hidden"); } }
        public string InternalName { get { return (string)elemento.Attribute("Name"); } }
        /// <summary>
        /// Title, Hidden and Required have only getters here. In CSOM they can also be set before
        /// Update.
        /// </summary>
        public string Title { get { return (string)elemento.Attribute("Title"); } }
        public bool Required { get { return Atributo("Required"); } }
        public string TypeAsString { get { return (string)elemento.Attribute("Type"); } }
        /// <summary>
        /// FieldType here lacks kinds that the CSOM enum has, such as Note, Boolean and URL. A
        /// field of those types therefore makes Enum.Parse throw an ArgumentException, where CSOM
        /// returns the kind.
        /// </summary>
        public FieldType FieldTypeKind { get { return (FieldType)Enum.Parse(typeof(FieldType), TypeAsString == "LookupMulti" ? "Lookup" : TypeAsString); } }
        public bool ReadOnlyField { get; set; }

        public void Update()
        {
            bool soloLectura = ReadOnlyField;
            context.Pendiente(() => elemento.SetAttributeValue("ReadOnly", soloLectura));
        }

        private bool Atributo(string nombre)
        {
            return (bool?)elemento.Attribute(nombre) ?? false;
        }
    }

    public class FieldLookup : Field
    {
        internal FieldLookup(ClientContext context, XElement elemento) : base(context, elemento)
        {
        }

        public string LookupList { get { return (string)elemento.Attribute("List"); } }
        public string LookupField { get { return (string)elemento.Attribute("ShowField"); } }
    }

    public class FieldMultiChoice : Field
    {
        internal FieldMultiChoice(ClientContext context, XElement elemento) : base(context, elemento)
        {
        }

        public string[] Choices { get { return elemento.Elements("Choice").Select(c => c.Value).ToArray(); } }
    }

    public class FieldChoice : FieldMultiChoice
    {
        internal FieldChoice(ClientContext context, XElement elemento) : base(context, elemento)
        {
        }
    }
}
