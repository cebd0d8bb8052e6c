/*
 * Connects to a SharePoint site with domain credentials and exports the chosen list's editable
 * columns as a macro-enabled Excel template. It later reads that filled template back and creates
 * list items from it. The Connect button stores a ClientContext in contextConect, and export and
 * import each reconnect through SiteSearchConnect first, doing their work only when conexionSitio
 * is 1. Export runs DevolverListInformation, which fills type_ListItems and camposLookup, and then
 * DescargarInformacion, which reads them to build the workbook, so the two must run in that order.
 * Import rebuilds the same drive-based file path, turns sheet rows into µ-separated strings and
 * hands them to InsertarDatos.
 */
using System;
using Microsoft.SharePoint.Client;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Data;
using System.IO;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Diagnostics;
using OfficeOpenXml.DataValidation;
using System.Drawing;

namespace AppShareImportListItem
{
   public partial class AppShareImportListItem : Form
    {
        private const string SALTO_DE_LINEA = "\r\n";

        /// <summary>
        /// Folder names under the export root; the Excel one receives the generated .xlsm, and
        /// ImportarInformacion looks for the file in that same folder.
        /// </summary>
        public const string RutaCarpeta_Excel = "Excel";
        public const string RutaCarpeta_Documentos = "Documentos";
        public const string RutaCarpeta_Html = "Formularios";
        public const string RutaCarpeta_Logs = "Logs";
        public XmlDocument ComponentContentInfopath { get; private set; }
        /// <summary>
        /// Client context set by a successful Connect click and replaced whenever SiteSearchConnect
        /// reconnects. It stays null until the first connection succeeds, and SiteSearchConnect
        /// treats null as not connected.
        /// </summary>
        public ClientContext contextConect  = null;
        public string URLSiteDisplayForm = string.Empty;
        public string idItemsSite = string.Empty;
        public string valuesSiteListItem = string.Empty;
        public string valuesColumnsListItem = string.Empty;
        public string requeridColumnsListItem = string.Empty;
        public string typeColumnsListItem = string.Empty;
        public string htmlReference = string.Empty;
        /// <summary>
        /// Set to 1 only after SiteSearchConnect reconnects successfully, otherwise 0. The export
        /// and import handlers do their work, and later re-enable the list, drive and Connect
        /// controls, only when it is 1.
        /// </summary>
        public int conexionSitio = 0;
        public bool conexionRed = true;
        public string nombrePaginasSite = string.Empty;
        public string cabFolder = "SiteFolderInfopath";
        public string[] camposInfopath = { "mso-infoPathSolution", "mso-application", "mso-infoPath-file-attachment-present" };
        /// <summary>
        /// Folder for the daily log files written by ReportarErrores; the form's Load handler
        /// creates it.
        /// </summary>
        public static string path = "c:\\logsSharePointListItemFile";
        public static string errorInforme = string.Empty;
        /// <summary>
        /// Static export location, rebuilt from the chosen drive before each export. With drive C:\
        /// the container becomes C:\DownloadSharePointListItemFile\, and DescargarInformacion later
        /// points RutaContenedorExportacion at its Excel subfolder.
        /// </summary>
        public static string rootPath = @"C:\";
        public static string rootFolder = @"DownloadSharePointListItemFile";
        public static string RutaContenedorExportacion = rootPath + rootFolder + @"\";
        /// <summary>
        /// Starts as the log folder and, after each ReportarErrores call, becomes the log file path
        /// without its .txt extension; the error handlers copy it into the log link label.
        /// </summary>
        public static string rutaErrores = path;
        /// <summary>
        /// Per-column arrays filled by DevolverListInformation in column order.
        /// DescargarInformacion reads type_ListItems to format cells and to write the hidden type
        /// row, so it must run after DevolverListInformation.
        /// </summary>
        string[] type_ListItems = new string[1];
        string[] requerid_ListItems = new string[1];
        string[] name_ListItems = new string[1];
        /// <summary>
        /// One entry per exported Lookup, LookupMulti, Choice, MultiChoice or OutcomeChoice column,
        /// carrying its values and its 1-based sheet column. Each entry becomes an extra worksheet
        /// plus a validation list on the main sheet.
        /// </summary>
        public List<AtributosListField> camposLookup = new List<AtributosListField>();
        /// <summary>
        /// Display/value pair bound to the list combo box: the list title is shown, and the list Id
        /// is kept as a string in SelectedValue and later parsed back with new Guid.
        /// </summary>
        public class AtributosList
        {
            public string Title { get; set; }
            public string Value { get; set; }
        }
        internal class ArchiveFile
        {
            public IntPtr Handle { get; set; }
            public string Name { get; set; }
            public bool Found { get; set; }
            public int Length { get; set; }
            public Byte[] Data { get; set; }
        }
        /// <summary>
        /// Describes one column with a pick list. TitleLista holds the field's internal name, which
        /// is also used as the extra sheet's name. ValuesList is "titlesµµids" for lookups and the
        /// µ-joined choices otherwise, and IndexList is the column's 1-based position among the
        /// exported columns.
        /// </summary>
        public class AtributosListField
        {
            public string TitleLista { get; set; }
            public string ValuesList { get; set; }
            public bool Requerid { get; set; }
            public int IndexList { get; set; }
            public string TypeField { get; set; }
        }
        /// <summary>
        /// Day-month-year patterns with a /, space or - separator: day 00–31, month 01–12, year
        /// 1900–2099. Only the end is anchored, so a pattern matches any text that ends in such a
        /// date; GetTypeDate tries them in the order slash, dash, space.
        /// </summary>
        public string expFechaDMYLinea = @"(((0|1)[0-9]|2[0-9]|3[0-1])\/(0[1-9]|1[0-2])\/((19|20)\d\d))$";
        public string expFechaDMYEspacio = @"(((0|1)[0-9]|2[0-9]|3[0-1])\ (0[1-9]|1[0-2])\ ((19|20)\d\d))$";
        public string expFechaDMYLineaM = @"(((0|1)[0-9]|2[0-9]|3[0-1])\-(0[1-9]|1[0-2])\-((19|20)\d\d))$";

        public AppShareImportListItem()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Prepares the idle state, in which every action after Connect stays disabled until a
        /// connection succeeds. The drive combo is bound to DriveInfo objects without a
        /// ValueMember, so SelectedValue and Text both come from DriveInfo.ToString(). That is the
        /// drive name such as C:\, and later code appends folder names to it directly.
        /// </summary>
        private void AppShareImportListItem_Load(object sender, EventArgs e)
        {
            lblInfoDescarga.Text = "";
            VerificarCarpetaExistente(path);
            var unidades = DriveInfo.GetDrives().Where(Drive => Drive.DriveType != DriveType.CDRom);
            cboxUnidad.DataSource = unidades.ToList();
            lblSiteSearchError.Text = "";
            lblSiteSearchError.Visible = false;
            lblErrorApp.Text = "";
            lblErrorApp.Visible = false;
            grpBoxCargandoOrigen.Visible = false;
            grpBoxDescargar.Visible = false;
            Cursor = Cursors.Default;
            lblRutaArchivos.Visible = false;
            lblRutaErrores.Visible = false;
            lblTituloLogErrores.Visible = false;
            lblTituloBiblioteca.Visible = false;
            btnExpotarPlantillaList.Enabled = false;
            btnImportarPlantillaList.Enabled = false;
            cbListOrigen.Enabled = false;
            cboxUnidad.Enabled = false;
            grpBoxDescargar.Visible = false;

        }
        private void btnConectSiteSearch_Click(object sender, EventArgs e)
        {
            grpBoxCargandoOrigen.Visible = true;
            StartProgress();
            contextConect = GetContextOrigen();
            if (contextConect == null)
            {
                lblSiteSearchError.Visible = true;
            }
            else
            {
                // Loads all lists in one round trip; Title and Id are read afterwards from the
                // loaded collection.
                ListCollection listas = contextConect.Web.Lists;
                contextConect.Load(listas);
                contextConect.ExecuteQuery();
                List<AtributosList> atributosListas = new List<AtributosList>();
                foreach (Microsoft.SharePoint.Client.List lista in listas)
                {
                    atributosListas.Add(new AtributosList() { Title = lista.Title, Value = lista.Id.ToString() });
                }
                cbListOrigen.DataSource = atributosListas;
                cbListOrigen.DisplayMember = "Title";
                cbListOrigen.ValueMember = "Value";
                // The credential boxes are locked after connecting, which keeps the later
                // reconnections in SiteSearchConnect on the same site and user.
                BloquearComponentesLogueo();
                DesbloquearOpcionesDescarga();
                btnExpotarPlantillaList.Enabled = true;
                btnImportarPlantillaList.Enabled = true;
                lblSiteSearchError.Text = "";
                lblSiteSearchError.Visible = false;
            }
            grpBoxCargandoOrigen.Visible = false;
            CloseProgress();
        }
        /// <summary>
        /// Exports the selected list's column layout to a workbook. SiteSearchConnect reconnects
        /// first, and then the list, its fields and its items are loaded together in one
        /// ExecuteQuery. DevolverListInformation builds the header table and DescargarInformacion
        /// writes the file. Any exception, including one from DevolverListInformation, lands in the
        /// catch below, which shows the message, logs it and re-enables the credential boxes.
        /// </summary>
        private void btnExpotarPlantillaList_Click(object sender, EventArgs e)
        {
            try
            {
                SiteSearchConnect();
                if (conexionSitio == 1)
                {
                    grpBoxDescargar.Visible = true;
                    lblInfoDescarga.Text = "Exportando la plantilla de la lista " + cbListOrigen.Text;
                    BloquearOpcionesDescarga();
                    StartProgress();
                    // SelectedValue is the list Id string stored by the Connect handler, so it
                    // parses back into the Guid.
                    Microsoft.SharePoint.Client.List list = contextConect.Web.Lists.GetById(new Guid(cbListOrigen.SelectedValue.ToString()));
                    FieldCollection fields = list.Fields;
                    ListItemCollection items = list.GetItems(new CamlQuery());
                    contextConect.Load(list);
                    contextConect.Load(fields);
                    contextConect.Load(items);
                    contextConect.ExecuteQuery();
                    DescargarInformacion(DevolverListInformation(items, fields, list), txturlSiteSearch.Text.Trim());
                }
            }
            catch (Exception ex)
            {
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                lblErrorApp.Visible = true;
                lblErrorApp.ForeColor = Color.Red;
                lblErrorApp.Text = "No se pudo exportar la plantilla de la lista: " + ex.Message;
                ReportarErrores("No se pudo exportar la plantilla de la lista: " + ex.Message, "Error al exportar plantilla");
            }
            // The controls were locked only on the connected path, so they are unlocked only
            // there; the progress box is hidden in either case.
            if (conexionSitio == 1)
            {
                DesbloquearOpcionesDescarga();
            }
            grpBoxDescargar.Visible = false;
            CloseProgress();
        }
        /// <summary>
        /// Imports the filled template into the selected list. ImportarInformacion and
        /// InsertarDatos report row failures and a missing file by turning lblErrorApp red, so the
        /// success message is written only when the label isn't red afterwards.
        /// </summary>
        private void btnImportarPlantillaList_Click(object sender, EventArgs e)
        {
            try
            {
                SiteSearchConnect();
                if (conexionSitio == 1)
                {
                    grpBoxDescargar.Visible = true;
                    lblInfoDescarga.Text = "Importando la información a la lista " + cbListOrigen.Text;
                    lblErrorApp.Visible = true;
                    BloquearOpcionesDescarga();
                    StartProgress();
                    ImportarInformacion();
                    if (lblErrorApp.ForeColor != Color.Red)
                    {
                        lblErrorApp.ForeColor = Color.Green;
                        lblErrorApp.Text = "La información se importó correctamente a la lista " + cbListOrigen.Text;
                    }
                }
            }
            catch (Exception ex)
            {
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                lblErrorApp.Visible = true;
                lblErrorApp.ForeColor = Color.Red;
                lblErrorApp.Text = "No se pudo importar la información a la lista: " + ex.Message;
                ReportarErrores("No se pudo importar la información a la lista: " + ex.Message, "Error al importar lista a SharePoint");
            }
            if (conexionSitio == 1)
            {
                DesbloquearOpcionesDescarga();
            }
            grpBoxDescargar.Visible = false;
            CloseProgress();
        }
        private void cbListOrigen_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true; //Suprime que se emita un alerta sonora.
        }
        /// <summary>
        /// Replacing the typed character with (char)0 discards it, so the combo can only be changed
        /// by picking an item; the KeyDown handler above suppresses the key as well.
        /// </summary>
        private void cbListOrigen_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char)0;
        }

        /// <summary>
        /// Same discarding of typed characters, here for the drive combo and for the option
        /// handlers below.
        /// </summary>
        private void cboxUnidad_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char)0;
        }

        private void chboxOpcion1Documentos_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char)0;
        }

        private void chboxOpcion2Formularios_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char)0;
        }

        private void chboxOpcion3Informacion_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char)0;
        }

        private void lblRutaArchivos_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", lblRutaArchivos.Text);
        }

        /// <summary>
        /// The label text set from rutaErrores names the log file without its .txt extension, so it
        /// is replaced with the log folder before Explorer opens it.
        /// </summary>
        private void lblRutaErrores_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lblRutaErrores.Text = path;
            System.Diagnostics.Process.Start("explorer.exe", lblRutaErrores.Text);
        }
        /// <summary>
        /// Builds the header table for the template and refreshes the shared column state. Each
        /// visible field that is not on the exclusion list and does not share a title with an
        /// earlier field becomes a column. It is recorded in parallel µ-separated strings of
        /// titles, internal names, required flags and types, and pick-list fields also get a
        /// camposLookup entry with their values. The returned table has the titles as column names
        /// and one row of internal names.
        /// </summary>
        public DataTable DevolverListInformation(ListItemCollection collListItem, FieldCollection fields, Microsoft.SharePoint.Client.List list)
        {
            string dispName = string.Empty;
            List<string> camposCalculados = new List<string>();
            type_ListItems = null;
            // Drops entries left by a previous export, since only an entry whose ValuesList is
            // exactly a single µ survives; camposLookup then describes just the list being
            // exported.
            camposLookup.RemoveAll(x => x.ValuesList != "µ");
            // Excel columns are 1-based, and IndexList advances only for kept fields, so it stays
            // equal to the column each field lands in.
            int IndexList = 1;
            List<string> camposRepetidos = new List<string>();
            typeColumnsListItem = string.Empty;
            // SelectedValue is the DriveInfo bound at load time. Its string form is the drive
            // root, so C:\ gives C:\DownloadSharePointListItemFile\.
            if (cboxUnidad.SelectedValue.ToString() != string.Empty)
            {
                rootPath = cboxUnidad.SelectedValue.ToString();
                RutaContenedorExportacion = rootPath + rootFolder + @"\";
            }
            else {
                rootPath = @"c:\";
                RutaContenedorExportacion = rootPath + rootFolder + @"\";
            }
            VerificarCarpetaExistente(RutaContenedorExportacion);
      
            lblErrorApp.Visible = true;
            lblErrorApp.ForeColor = Color.Green;
            lblErrorApp.Text = "Espere un momento mientras se consulta la información";
          
                valuesColumnsListItem = string.Empty;
                requeridColumnsListItem = string.Empty;
                foreach (Field field in fields)
                {
                    if (!field.Hidden) {
                        if (!DetectarCamposNoRequeridos(field.InternalName)) {
                            string fieldTitle = field.Title;
                            // Duplicates are detected by display title: a second field with the
                            // same title is skipped entirely, internal name included, because the
                            // titles become DataTable column names.
                            bool repetidos = ConsultarRepetidosField(camposRepetidos, fieldTitle);
                            if (!repetidos)
                            {
                                camposRepetidos.Add(fieldTitle);
                                dispName = dispName + fieldTitle + "µ";
                                valuesColumnsListItem = valuesColumnsListItem + field.InternalName + "µ";
                                requeridColumnsListItem = requeridColumnsListItem + field.Required.ToString() + "µ";
                                typeColumnsListItem = typeColumnsListItem + field.TypeAsString + "µ";
                                // Lookup values come from a fresh query of the source list and are
                                // returned as "titlesµµids"; see ConsultarLista.
                                if (field.FieldTypeKind.ToString() == "Lookup")
                                {
                                    FieldLookup flookup = (FieldLookup)field;
                                    string ValoresLookup = ConsultarLista(flookup.LookupList, flookup.LookupField);
                                    camposLookup.Add(new AtributosListField() { TitleLista = field.InternalName, ValuesList = ValoresLookup, IndexList = IndexList, TypeField = field.FieldTypeKind.ToString(), Requerid = field.Required });
                                }
                                if (field.FieldTypeKind.ToString() == "LookupMulti")
                                {
                                    FieldLookup flookup = (FieldLookup)field;
                                    string ValoresLookup = ConsultarLista(flookup.LookupList, flookup.LookupField);
                                    camposLookup.Add(new AtributosListField() { TitleLista = field.InternalName, ValuesList = ValoresLookup, IndexList = IndexList, TypeField = field.FieldTypeKind.ToString(), Requerid = field.Required });
                                }
                                if (field.FieldTypeKind.ToString() == "Choice")
                                {
                                    FieldChoice fchoice = (FieldChoice)field;
                                    string ValoresChoice = string.Join("µ", fchoice.Choices);
                                    camposLookup.Add(new AtributosListField() { TitleLista = field.InternalName, ValuesList = ValoresChoice, IndexList = IndexList, TypeField = field.FieldTypeKind.ToString(), Requerid = field.Required });
                                }
                                if (field.FieldTypeKind.ToString() == "MultiChoice")
                                {
                                    FieldMultiChoice fMchoice = (FieldMultiChoice)field;
                                    string ValoresChoice = string.Join("µ", fMchoice.Choices);
                                    camposLookup.Add(new AtributosListField() { TitleLista = field.InternalName, ValuesList = ValoresChoice, IndexList = IndexList, TypeField = field.FieldTypeKind.ToString(), Requerid = field.Required });
                                }
                                // OutcomeChoice fields are cast to FieldMultiChoice to read their
                                // Choices.
                                if (field.FieldTypeKind.ToString() == "OutcomeChoice")
                                {
                                    FieldMultiChoice fOutcomeChoice = (FieldMultiChoice)field;
                                    string ValoresChoice = string.Join("µ", fOutcomeChoice.Choices);
                                    camposLookup.Add(new AtributosListField() { TitleLista = field.InternalName, ValuesList = ValoresChoice, IndexList = IndexList, TypeField = field.FieldTypeKind.ToString(), Requerid = field.Required });
                                }
                                IndexList++;
                            }
                        }
                    }
                   
                }
            // Strips the trailing µ from each accumulated string before splitting. If no field
            // survived the filters, the strings are empty, Remove throws
            // ArgumentOutOfRangeException, and the export handler's catch reports it.
            typeColumnsListItem = typeColumnsListItem.Remove(typeColumnsListItem.Length - 1, 1);
            valuesColumnsListItem = valuesColumnsListItem.Remove(valuesColumnsListItem.Length - 1, 1);
            string titulos = dispName.Remove(dispName.Length - 1, 1);
            string[] columnas = titulos.Split(new string[] { "µ" }, StringSplitOptions.None);
            string[] nombresInternos = valuesColumnsListItem.Split(new string[] { "µ" }, StringSplitOptions.None);
            type_ListItems = typeColumnsListItem.Split(new string[] { "µ" }, StringSplitOptions.None);
            requerid_ListItems = requeridColumnsListItem.Split(new string[] { "µ" }, StringSplitOptions.None);
            name_ListItems = titulos.Split(new string[] { "µ" }, StringSplitOptions.None);
            // No data rows are passed, so the table holds only the header and the internal-name
            // row that ConvertListToDataTable inserts at position 0.
            DataTable dt = ConvertListToDataTable(columnas, camposCalculados.ToArray(), nombresInternos);
            VerificarCarpetaExistente(RutaContenedorExportacion);
            return dt;

        }
        /// <summary>
        /// Writes the template as &lt;list&gt;.xlsm under the drive's Excel folder. Row 1 holds
        /// display titles with a filter, rows 2 and 3 hold internal names and field types (both
        /// hidden and in white), and row 4 is the first input row. Row 4 carries the date format,
        /// the multi-value alignment and the validation lists, and each pick-list field gets its
        /// own sheet of values. Failures are caught here, logged and shown in red.
        /// </summary>
        public void DescargarInformacion(DataTable dt, string urlLista)
        {
            string informe = "";
            try
            {
                if (cboxUnidad.SelectedValue.ToString() != string.Empty)
                {
                    rootPath = cboxUnidad.SelectedValue.ToString();
                    RutaContenedorExportacion = rootPath + rootFolder + @"\";
                    VerificarCarpetaExistente(RutaContenedorExportacion);
                }
                else
                {
                    rootPath = @"c:\";
                    RutaContenedorExportacion = rootPath + rootFolder + @"\";
                    VerificarCarpetaExistente(RutaContenedorExportacion);
                }
                lblErrorApp.ForeColor = Color.Green;
            lblErrorApp.Text = "Iniciando la descarga de la información de un archivo de Excel. Esto puede tomar un tiempo...";
            // A short sleep plus DoEvents lets the status label repaint while the rest of the work
            // keeps the UI thread busy.
            Thread.Sleep(2);
            Application.DoEvents();
            // From here on RutaContenedorExportacion points at the Excel subfolder, without a
            // trailing slash, and keeps that value after the method ends; the success link shows
            // this folder.
            rootPath = cboxUnidad.SelectedValue.ToString();
            RutaContenedorExportacion = rootPath + rootFolder + @"\" + RutaCarpeta_Excel;
            VerificarCarpetaExistente(RutaContenedorExportacion);
            string nombreLista = cbListOrigen.Text;
           
                string pathString = RutaContenedorExportacion + @"\" + nombreLista + ".xlsm";
                // Any Excel window already showing this file is closed by killing its process,
                // matched on the exact title "<list>.xlsm - Excel", so that the old file can be
                // deleted. The pause gives the process time to release the file.
                Process[] procesos = Process.GetProcesses();
                foreach (Process pr in procesos)
                {
                    if (pr.ProcessName == "EXCEL" && pr.MainWindowTitle == nombreLista + ".xlsm - Excel")
                    {
                        pr.Kill();
                    }
                }
                Thread.Sleep(150);
                if (File.Exists(pathString))
                {
                    File.Delete(pathString);
                }
                using (ExcelPackage pck = new ExcelPackage(new FileInfo(pathString)))
                {
                    var ws = pck.Workbook.Worksheets.Add(nombreLista);
                    int filaRow = 4;
                    int filaTipos = 3;
                    // A VBA project has to exist before ws.CodeModule can take the change-handler
                    // code written below.
                    pck.Workbook.CreateVBAProject();

                    // LoadFromDataTable with headers puts the column names in row 1 and the
                    // table's single internal-name row in row 2, which the import reads back as
                    // field names.
                    ws.Cells["A1"].LoadFromDataTable(dt, true);
                    ws.Cells[1, 1, 1, dt.Columns.Count].AutoFilter = true;
                    ws.Row(2).Hidden = true;
                    ws.Row(3).Hidden = true;
                    ws.Cells[1, 1, 1, dt.Columns.Count].Style.Font.Color.SetColor(Color.Black);
                    ws.Cells[1, 1, 1, dt.Columns.Count].Style.Font.Bold = true;
                    ws.Cells[1, 1, 1, dt.Columns.Count].AutoFitColumns();
                    ws.Row(2).Style.Font.Color.SetColor(Color.White);
                    ws.Row(3).Style.Font.Color.SetColor(Color.White);
                    string colNumeros = string.Empty;
                    // For each column, DateTime gets a date-time format, MultiChoice and
                    // LookupMulti are collected as 1-based column numbers for the VBA handler, and
                    // every type is written to hidden row 3. With multi-value fields in columns 3
                    // and 5, colNumeros ends as "3,5," and the last comma is removed below.
                    for (int i = 0; i < type_ListItems.Length; i++)
                    {
                        if (type_ListItems[i] == "DateTime")
                        {
                            ws.Cells[filaRow, i + 1].Style.Numberformat.Format = "dd/mm/yyyy h:mm";
                        }
                        if (type_ListItems[i] == "MultiChoice")
                        {
                        ws.Cells[filaRow, i + 1].Style.HorizontalAlignment = ExcelHorizontalAlignment.Justify;
                        colNumeros = colNumeros + (i + 1) + ",";
                        }
                        if (type_ListItems[i] == "LookupMulti")
                        {
                        ws.Cells[filaRow, i + 1].Style.HorizontalAlignment = ExcelHorizontalAlignment.Justify;
                        colNumeros = colNumeros + (i + 1) + ",";
                        }
                        ws.Cells[filaTipos, i + 1].Value = type_ListItems[i];
                    }
                    if (colNumeros != string.Empty)
                    {
                        colNumeros = colNumeros.Remove(colNumeros.Length - 1);
                        ws.CodeModule.Code = GenerarCodigo(colNumeros);
                    }
                     if (camposLookup.Count() > 0)
                     {
                        foreach (AtributosListField tf in camposLookup)
                        {
                            if (tf.TypeField == "Lookup")
                            {
                                // Lookup entries split on µµ into titles and ids. Both columns are
                                // written with a header and with the blank row that
                                // convertStringToDataTable adds, so the values start in row 3,
                                // which is where BuscarLookup searches.
                                string[] tablaValores = tf.ValuesList.Split(new string[] { "µµ" }, StringSplitOptions.None);
                                string[] titulosValores = tablaValores[0].Split(new string[] { "µ" }, StringSplitOptions.None);
                                string[] idValores = tablaValores[1].Split(new string[] { "µ" }, StringSplitOptions.None);
                                DataTable dtLookup = convertStringToDataTable(titulosValores, tf.TitleLista);
                                DataTable dtId = convertStringToDataTable(idValores, tf.TitleLista + "ID");
                                ExcelWorksheet wsLista = pck.Workbook.Worksheets.Add(tf.TitleLista);
                                wsLista.Cells["A1"].LoadFromDataTable(dtLookup, true);
                                wsLista.Cells["A1:A" + titulosValores.Length].AutoFitColumns();
                                wsLista.Cells["B1"].LoadFromDataTable(dtId, true);
                                wsLista.Cells["B1:B" + idValores.Length].AutoFitColumns();
                                ws.Cells[filaRow, tf.IndexList].Value = "";
                                // Only the address string of the lookup sheet's cell is used, so
                                // the validation lands on the same cell of the main sheet, row 4
                                // of this column.
                                var validationList = ws.DataValidations.AddListValidation(wsLista.Cells[filaRow, tf.IndexList].Address);
                                // The range starts at row 2 to include the blank row and ends at
                                // n+2; with 3 values it is A$2:A$5, the blank plus rows 3 to 5.
                                validationList.Formula.ExcelFormula = string.Format("={0}!A$2:A${1}", tf.TitleLista, titulosValores.Length + 2);
                                validationList.ShowErrorMessage = true;
                                validationList.Error = "Select Values";
                                // Blank entries are allowed only when the SharePoint field isn't
                                // required.
                                validationList.AllowBlank = !tf.Requerid;

                            }
                            else
                            {
                                // All other entries are split on the single separator and written
                                // to column A only, with the same blank row and the same
                                // validation range.
                                string[] titulosValores = tf.ValuesList.Split(new string[] { "µ" }, StringSplitOptions.None);
                                DataTable dtLookup = convertStringToDataTable(titulosValores, tf.TitleLista);
                                ExcelWorksheet wsLista = pck.Workbook.Worksheets.Add(tf.TitleLista);
                                wsLista.Cells["A1"].LoadFromDataTable(dtLookup, true);
                                wsLista.Cells["A1:A" + titulosValores.Length].AutoFitColumns();
                                ws.Cells[filaRow, tf.IndexList].Value = "";
                                var validationList = ws.DataValidations.AddListValidation(wsLista.Cells[filaRow, tf.IndexList].Address);
                                validationList.Formula.ExcelFormula = string.Format("={0}!A$2:A${1}", tf.TitleLista, titulosValores.Length + 2);
                                validationList.ShowErrorMessage = true;
                                validationList.Error = "Select Values";
                                validationList.AllowBlank = !tf.Requerid;


                            }
                        }
                    }
                    pck.Save();
                    }
                // The success text ends with a colon because the folder itself is shown by the
                // link label made visible next.
                Thread.Sleep(150);
                informe = informe + "\n" + "Archivo (" + nombreLista + ".xlsm) creado correctamente." + "Se encuentra en la siguiente ruta :";
                lblRutaArchivos.Text = RutaContenedorExportacion;
                lblRutaArchivos.Visible = true;
                lblErrorApp.ForeColor = Color.Green;
                lblTituloBiblioteca.Visible = true;
            }
            catch (Exception ex)
            {
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                informe = informe + "No se pudo exportar la lista a Excel" + ex.Message;
                lblErrorApp.ForeColor = Color.Red;
                ReportarErrores("No se pudo exportar la lista a Excel: " + ex.Message, "Error al exportar lista a Excel");
                Cursor.Current = Cursors.Default;
            }
            lblErrorApp.Text = informe;
            Thread.Sleep(2);
            Application.DoEvents();
        }
        /// <summary>
        /// Returns VBA for a Worksheet_Change handler that turns single-choice validation cells
        /// into multi-select cells. The condition joins the given column numbers with Or: "3,5"
        /// gives " Target.Column = 3 Or Target.Column = 5 ", while "3" has no comma, so IndexOf
        /// returns -1 and the plain test is used. In those columns, a picked value is appended to
        /// the old one with "; " unless InStr already finds it inside the old text. Picking "B"
        /// after "A" yields "A; B", and "; " is the separator BuscarLookup splits on.
        /// </summary>
        public string GenerarCodigo(string column)
        {

            int pos = column.IndexOf(",");
            string everyColumn = string.Empty;
            string orCond = "Or";
            if (pos > 0)
            {
                string[] columnOthers = column.Split(new string[] { "," }, StringSplitOptions.None);
                for (int i = 0; i < columnOthers.Length; i++)
                {
                    if (i < columnOthers.Length - 1)
                    {
                        orCond = "Or";
                    }
                    else
                    {
                        orCond = "";
                    }
                    everyColumn = everyColumn + " Target.Column = " + columnOthers[i] + " " + orCond;
                }
            }
            else{
                everyColumn = "Target.Column = " + column;
            }
                // The handler reads the new value, undoes the edit to recover the old one, and
                // writes the result with events switched off so its own writes don't fire it
                // again. Changes that touch several cells, or cells without validation, are left
                // alone.
                string codigo = "Option Explicit\n" +
      "Private Sub Worksheet_Change(ByVal Target As Range)\n" +
      "Dim rngDV As Range\n" +
      "Dim oldVal As String\n" +
      "Dim newVal As String\n" +
      "Dim lUsed As Long\n" +
      "If Target.Count > 1 Then GoTo exitHandler\n" +
      "On Error Resume Next\n" +
      "Set rngDV = Cells.SpecialCells(xlCellTypeAllValidation)\n" +
      "On Error GoTo exitHandler\n" +
      "If rngDV Is Nothing Then GoTo exitHandler\n" +
      "If Intersect(Target, rngDV) Is Nothing Then\n" +
      "Else\n" +
      "Application.EnableEvents = False\n" +
      "newVal = Target.Value\n" +
      "Application.Undo\n" +
      "oldVal = Target.Value\n" +
      "Target.Value = newVal\n" +
      "If " + everyColumn + " Then\n" +
      "If oldVal = \"\" Then\n" +
      "Else\n" +
      "If newVal = \"\" Then\n" +
      "Else\n" +
      "lUsed = InStr(1, oldVal, newVal)\n" +
      "If lUsed > 0 Then\n" +
      "Target.Value = oldVal\n" +
      "Else\n" +
      "Target.Value = oldVal _\n" +
      "& \"; \" & newVal\n" +
      "End If\n" +
      "End If\n" +
      "End If\n" +
      "End If\n" +
      "End If\n" +
      "exitHandler:\n" +
      "Application.EnableEvents = True\n" +
      "End Sub";
            return codigo;
        }
        /// <summary>
        /// Reads the template written by the export for the selected drive and list and sends its
        /// data rows to InsertarDatos. Internal names come from row 2, types from row 3, and data
        /// from row 4 to the sheet's last used row. Each row becomes µ-separated values ending in
        /// "site||", so values must not contain µ or that marker, or the later columns shift. A
        /// missing file is reported in red rather than thrown.
        /// </summary>
        public void ImportarInformacion()
        {
            // cboxUnidad.Text is the drive root, so this path matches the one DescargarInformacion
            // wrote: <drive>DownloadSharePointListItemFile\Excel\<list>.xlsm.
            string pathfile = cboxUnidad.Text + rootFolder + @"\" + RutaCarpeta_Excel + @"\" + cbListOrigen.Text + ".xlsm";
            if (File.Exists(pathfile))
            { 
            using (ExcelPackage excel = new ExcelPackage(new FileInfo(pathfile)))
            {
            ExcelWorkbook excelWorkbook = excel.Workbook;
            // The data sheet is the first one the export added, ahead of the pick-list sheets.
            ExcelWorksheet dataInfo = excelWorkbook.Worksheets.First();

            List<string> nombreColumna = new List<string>();
            string typeField = string.Empty;
            string CaracterSeparado = "µ";
            string CaracterSeparadoItems = "site||";
            string rowsString = string.Empty;

            // A blank cell in row 2 or row 3 makes Value null and ToString throws, which ends the
            // import through the button's catch.
            for (int x = 1; x <= dataInfo.Dimension.End.Column; x++)
            {
                ExcelRange oRange = dataInfo.Cells[2, x];
                nombreColumna.Add(oRange.Value.ToString());

            }
            for (int x = 1; x <= dataInfo.Dimension.End.Column; x++)
            {
                ExcelRange oRange = dataInfo.Cells[3, x];
                typeField = typeField + oRange.Value.ToString() + CaracterSeparado;

            }
            typeField = typeField.Remove(typeField.Length - 1, 1);
            // Rows 1 to 3 are headers, so only rows past 3 produce values. A row left blank inside
            // the used range still yields a string of separators and becomes an item with empty
            // values.
            for (int i = 1; i <= dataInfo.Dimension.End.Row; i++)
            {
                for (int x = 1; x <= dataInfo.Dimension.End.Column; x++)
                {
                   if (i> 3)
                   {
                       string columnType = dataInfo.Cells[3, x].Value != null ? dataInfo.Cells[3, x].Value.ToString() : string.Empty;
                       string columnName = dataInfo.Cells[2, x].Value != null ? dataInfo.Cells[2, x].Value.ToString() : string.Empty;
                       string columnValues = dataInfo.Cells[i, x].Value != null ? dataInfo.Cells[i, x].Value.ToString() : string.Empty;
                        // Excel stores a date typed in a cell as a number.
                        if (columnType == "DateTime" && dataInfo.Cells[i, x].Value is double)
                        {
                            columnValues = dataInfo.Cells[i, x].GetValue<DateTime>().ToString("dd/MM/yyyy h:mm:ss tt", CultureInfo.InvariantCulture);
                        }
                        // Lookup cells hold titles picked from the validation list; BuscarLookup
                        // turns them into SharePoint's "id;#title" form using the id column of the
                        // field's sheet.
                        if (columnType == "Lookup")
                        {
                            columnValues = BuscarLookup(columnValues, excelWorkbook, columnName, "Lookup");
                        }
                        if (columnType == "LookupMulti")
                        {
                            columnValues = BuscarLookup(columnValues, excelWorkbook, columnName, "LookupMulti");
                        }
                        // The row marker is appended only after the last column, so each row ends
                        // in "µsite||".
                        if (x == dataInfo.Dimension.End.Column)
                        {
                            CaracterSeparadoItems = "site||";
                        }
                        else
                        {
                            CaracterSeparadoItems = "";
                        }
                        rowsString = rowsString + columnValues + CaracterSeparado + CaracterSeparadoItems;
                    }
              }
            }
            if (rowsString != string.Empty)
            {
                // Two columns and two rows give "aµbµsite||cµdµsite||". Removing the last 6
                // characters and splitting yields ["aµbµ", "cµdµ"], each still ending in µ, which
                // InsertarDatos trims.
                rowsString = rowsString.Remove(rowsString.Length - 6);
                string[] filas = rowsString.Split(new string[] { "site||" }, StringSplitOptions.None);
                InsertarDatos(nombreColumna, filas, typeField);
            }
            }
            }
            else
            {
                lblErrorApp.ForeColor = Color.Red;
                ReportarErrores("No se pudo importar la lista a SharePoint", "Error al importar lista a SharePoint,el archivo no existe");
                lblErrorApp.Text = "El archivo no existe";
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Creates one list item per row string. Columns that are read-only in the target list are
        /// made writable first and restored afterwards, so their values can be written. Each row is
        /// saved with its own ExecuteQuery inside its own try, so a failing row is logged with its
        /// sheet row number and the remaining rows continue. The method always returns an empty
        /// string.
        /// </summary>
        public string InsertarDatos( List<string> nombreColumna ,string [] valorItem ,string  typeField)
        {
            if (valorItem.Length != 0)
            {
                string opcionSeleccionadaLista = cbListOrigen.SelectedValue.ToString();
                ClientContext context = contextConect;
                Microsoft.SharePoint.Client.Web webUser = context.Web;
                // The target is the list currently selected in the combo, and each internal name
                // from the file's row 2 is looked up among its fields.
                Microsoft.SharePoint.Client.List dstList = context.Web.Lists.GetById(
                           new Guid(opcionSeleccionadaLista.Trim())
                        );
                context.Load(dstList.Fields);
                context.ExecuteQuery();
                List<string> modificacion = new List<string>();
                string CaracterSeparado = "µ";
                string[] type = typeField.Split(new string[] { CaracterSeparado }, StringSplitOptions.None);
                foreach (var item in nombreColumna)
                {
                    // Author, Editor, Modified and Created are always unlocked and always locked
                    // again after the rows. Other read-only columns are unlocked only when needed
                    // and recorded in modificacion, so only those get locked again. First() throws
                    // when a name from row 2 doesn't exist in this list, which ends the import in
                    // the button's catch.
                    if (item == "Author" || item == "Editor" || item == "Modified" || item == "Created")
                    {
                        Field field = dstList.Fields.Where(x => x.InternalName == item).First();
                        field.ReadOnlyField = false;
                        field.Update();
                        context.Load(field);
                        context.ExecuteQuery();
                    }
                    else
                    {
                        Field field = dstList.Fields.Where(x => x.InternalName == item).First();
                        if (field.ReadOnlyField)
                        {
                            field.ReadOnlyField = false;
                            field.Update();
                            context.Load(field);
                            context.ExecuteQuery();
                            modificacion.Add(item);
                        }
                    }
                }

                ListItemCreationInformation itemCreateInfo = new ListItemCreationInformation();

                // n counts data rows from 0, while the data starts in sheet row 4, so the messages
                // report n + 4.
                for (int n = 0; n < (valorItem.Length); n++)
                {
                    try
                    {
                        string fila = valorItem[n].Remove(valorItem[n].Length - 1);
                        string[] valores = fila.Split(new string[] { CaracterSeparado }, StringSplitOptions.None);
                        // m walks the values and the types in column order, in step with
                        // nombreColumna.
                        int m = 0;
                        ListItem oNewItem = dstList.AddItem(itemCreateInfo);
                        foreach (var columna in nombreColumna)
                        {
                                if (type[m] == "DateTime")
                                {
                                    string fechaDatos = string.Empty;
                                    if (valores[m] != string.Empty)
                                    {
                                        // Upper-casing, dropping the dots and joining the split
                                        // markers turns a time written as "2:30:00 p. m." into
                                        // "2:30:00 PM". The parsed value has no kind, so
                                        // ToUniversalTime treats it as local time: at UTC-5, 2:30
                                        // PM becomes 19:30 in the Z string.
                                        fechaDatos = (valores[m].ToUpper().Replace(".", "")).Replace("A M", "AM").Replace("P M", "PM");
                                        fechaDatos = GetTypeDate(fechaDatos);
                                        // After the upper-casing and the "A M"/"P M" cleanup, the
                                        // text must match "dd/MM/yyyy h:mm:ss tt" exactly, or
                                        // ParseExact throws and the catch skips and reports the row.
                                        fechaDatos = DateTime.ParseExact(fechaDatos, "dd/MM/yyyy h:mm:ss tt", CultureInfo.InvariantCulture).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                                     }
                                    else
                                    {
                                        // An empty date cell stores the current UTC time instead
                                        // of leaving the field empty.
                                        fechaDatos = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
                                    }
                                    oNewItem[columna] = fechaDatos;
                               }
                                else if (type[m] == "User")
                                {
                                    // Author and Editor are skipped here even though they were
                                    // unlocked; m still advances below, so the later columns stay
                                    // aligned.
                                    if (columna != "Author" && columna != "Editor")
                                    {
                                        // GetUserListSite resolves the display name to
                                        // "id;#title", falling back to a site admin.
                                        oNewItem[columna] = GetUserListSite(webUser, context, valores[m]);
                                    }
                        }
                                else
                                {
                                    // Other types, including the "id;#title" strings built for
                                    // lookups, are written as text.
                                    oNewItem[columna] = valores[m];
                                }
                                m++;   
                        }
                        oNewItem.Update();
                        context.ExecuteQuery();
                    }
                    catch (Exception ex)
                    {
                        // A row failure only turns the label red and writes the log. The number of
                        // the last failing row stays in the label, and the button's handler then
                        // skips the success message.
                        lblErrorApp.ForeColor = Color.Red;
                        ReportarErrores("No se pudo importar la fila " + (n + 4) + ": " + ex.Message, "Error al importar lista a SharePoint");
                        lblErrorApp.Text = "No se pudo importar la fila " + (n + 4) + " a la lista";
                    }
                }
                foreach (var columna in nombreColumna)
                {
                    if (columna == "Author" || columna == "Editor" || columna == "Modified" || columna == "Created")
                    {
                        Field field = dstList.Fields.Where(x => x.InternalName == columna).First();
                        field.ReadOnlyField = true;
                        field.Update();
                        context.Load(field);
                        context.ExecuteQuery();
                    }
                }
                foreach (var columna in modificacion)
                {
                        Field field = dstList.Fields.Where(x => x.InternalName == columna).First();
                        field.ReadOnlyField = true;
                        field.Update();
                        context.Load(field);
                        context.ExecuteQuery();
                   
                }
            }
            else
            {
                // Reached when the row array is empty.
                lblErrorApp.ForeColor = Color.Red;
                ReportarErrores("el archivo de excel no contiene datos", "El archivo no contiene datos");
                lblErrorApp.Text = "El archivo no contiene datos";
            }
            return string.Empty;

        }
        /// <summary>
        /// Maps picked titles to lookup values using the field's sheet, whose column A holds titles
        /// and column B ids from row 3 on. A single lookup returns "id;#title" for the last
        /// matching row, so "Lima" with id 7 gives "7;#Lima", and no match gives an empty string. A
        /// multi lookup splits the cell on "; " and chains each match: "Lima; Quito" with ids 7 and
        /// 9 gives "7;#Lima;#9;#Quito".
        /// </summary>
        public string BuscarLookup(string keySearch, ExcelWorkbook workbook, string nameSheet, string typeLookup)
        {
            string idItemLu = string.Empty;
            if (typeLookup == "Lookup")
            {
                // The sheet is named after the field's internal name, which is the same text the
                // import reads from row 2.
                ExcelWorksheet ws = workbook.Worksheets[nameSheet];

                for (int row = 3; row <= ws.Dimension.End.Row; row++)
                {
                    string columnValues = ws.Cells[row, 1].Value != null ? ws.Cells[row, 1].Value.ToString() : string.Empty;
                    if (keySearch == columnValues)
                    {
                        string idItem = ws.Cells[row, 2].Value != null ? ws.Cells[row, 2].Value.ToString() : string.Empty;
                        idItemLu = idItem + ";#" + keySearch;

                    }
                }
            }
            else
            {
                ExcelWorksheet ws = workbook.Worksheets[nameSheet];
                string[] rowValues = keySearch.Split(new string[] { "; " }, StringSplitOptions.None);
                int rownum = 0;
                string prefijo = ";";
                for (int i = 0; i < rowValues.Count(); i++)
                {
                    for (int row = 3; row <= ws.Dimension.End.Row; row++)
                    {
                        string columnValues = ws.Cells[row, 1].Value != null ? ws.Cells[row, 1].Value.ToString() : string.Empty;
                        if (rowValues[i] == columnValues)
                        {
                            string idItem = ws.Cells[row, 2].Value != null ? ws.Cells[row, 2].Value.ToString() : string.Empty;
                            // The first match gets no prefix; each later one is appended after the
                            // text built so far plus ";#".
                            if (rownum > 0)
                            {
                                prefijo = idItemLu + ";#";
                            }
                            else
                            {
                                prefijo = "";
                            }
                            idItemLu = prefijo + idItem + ";#" + rowValues[i];
                            rownum++;
                        }
                    }
                }

            }
            return idItemLu;
        }
        /// <summary>
        /// Appends an entry to a log file named after the current day, month and year, concatenated
        /// without padding: day 5, month 3 of year YYYY gives log53YYYY.txt in the log folder. It
        /// also updates errorInforme and rutaErrores. If writing fails, a permission note goes to
        /// the same file, and an exception from that second write leaves the method.
        /// </summary>
        public static void ReportarErrores(string mensajeError, string tipoError)
        {
            try
            {
                string dat = DateTime.Now.Day.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString();
                errorInforme = " Revisar el informe de errores en la siguiente ruta " + path + @"\log" + dat + ".txt";
                using (StreamWriter sw = new StreamWriter(path + @"\log" + dat + ".txt", true))
                {
                    sw.Flush();
                    sw.WriteLine("Fecha :" + DateTime.Now.Day.ToString() + @"/" + DateTime.Now.Month.ToString() + @"/" + DateTime.Now.Year.ToString());
                    sw.WriteLine(tipoError);
                    sw.WriteLine(mensajeError);
                    sw.WriteLine("------------------");
                    sw.Close();
                    rutaErrores = path + @"\log" + dat;
                }
            }
            catch (Exception ex)
            {
                string dat = DateTime.Now.Day.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString();
                rutaErrores = path;
                using (StreamWriter sw = new StreamWriter(path + @"\log" + dat + ".txt", true))
                {
                    sw.Flush();
                    sw.WriteLine("No se tienen  permisos a los archivos");
                    sw.WriteLine(ex.Message + "No se tienen  permisos a los archivos");
                    sw.WriteLine("No se tienen  permisos a los archivos");
                    sw.Close();
                    rutaErrores = path + @"\log" + dat;
                }
            }
           
        }
        #region MyRegion
        public ClientContext GetContextOrigen()
        {
            ClientContext context = null;
            try
            {
                string url = txturlSiteSearch.Text.Trim();
                string username = txtUserSiteSearch.Text.Trim().Split(new string[] { @"\" }, StringSplitOptions.None)[1];
                string domain = txtUserSiteSearch.Text.Trim().Split(new string[] { @"\" }, StringSplitOptions.None)[0];
                string password = txtPasswordSiteSearch.Text.Trim();
                var credentials = new NetworkCredential(username, password, domain);

                ClientContext clientContext = new ClientContext(url);
                clientContext.AuthenticationMode = ClientAuthenticationMode.Default;
                clientContext.Credentials = credentials;
                // Every request of this context goes through clientContext_ExecutingWebRequest,
                // which adds the forms-authentication header.
                clientContext.ExecutingWebRequest += new EventHandler<WebRequestEventArgs>(clientContext_ExecutingWebRequest);
                try
                {
                    clientContext.ExecuteQuery();
                    context = clientContext;
                }

                catch (Exception ex)
                {
                    lblRutaErrores.Text = rutaErrores;
                    MostrarBotonError();
                    DesbloquearBotonesLogueo();
                    lblSiteSearchError.Text = "Error no se puedo conectar al sitio, Verifique la URL del sitio e intente nuevamente ";
                    lblSiteSearchError.ForeColor = Color.Red;
                    ReportarErrores(ex.Message + "Error al cargar información", "Error al cargar contento de Sharepoint");
                    return context;
                }
                return context;
            }
            catch (Exception ex)
            {
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                lblSiteSearchError.Text = "Error no se puedo conectar al sitio, detalle del error " + ex.Message;
                lblSiteSearchError.ForeColor = Color.Red;
                ReportarErrores(ex.Message + "Error al cargar información", "Error al cargar contento de Sharepoint");
                return context;
            }
        }
        public ClientContext GetContextOrigenBaseURL()
        {
            ClientContext context = null;
            try
            {
                string[] urlSplit = txturlSiteSearch.Text.Trim().Split(new string[] { "/" }, StringSplitOptions.None);
                // The "//" is added back between the scheme and the host; urlSplit[1] is the empty
                // text between the two slashes.
                string url = urlSplit[0] + "//" + urlSplit[1] + urlSplit[2];
                string username = txtUserSiteSearch.Text.Trim().Split(new string[] { @"\" }, StringSplitOptions.None)[1];
                string domain = txtUserSiteSearch.Text.Trim().Split(new string[] { @"\" }, StringSplitOptions.None)[0];
                string password = txtPasswordSiteSearch.Text.Trim();
                var credentials = new NetworkCredential(username, password, domain);

                ClientContext clientContext = new ClientContext(url);
                clientContext.AuthenticationMode = ClientAuthenticationMode.Default;
                clientContext.Credentials = credentials;
                clientContext.ExecutingWebRequest += new EventHandler<WebRequestEventArgs>(clientContext_ExecutingWebRequest);
                try
                {
                    clientContext.ExecuteQuery();
                    context = clientContext;
                }

                catch (Exception ex)
                {
                    lblRutaErrores.Text = rutaErrores;
                    MostrarBotonError();
                    DesbloquearBotonesLogueo();
                    lblSiteSearchError.Text = "Error no se puedo conectar al sitio, Verifique la URL del sitio e intente nuevamente ";
                    lblSiteSearchError.ForeColor = Color.Red;
                    ReportarErrores(ex.Message + "Error al cargar información", "Error al cargar contento de Sharepoint");
                    return context;
                }
                return context;
            }
            catch (Exception ex)
            {
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                lblSiteSearchError.Text = "Error no se puedo conectar al sitio, detalle del error " + ex.Message;
                lblSiteSearchError.ForeColor = Color.Red;
                ReportarErrores(ex.Message + "Error al cargar información", "Error al cargar contento de Sharepoint");
                return context;
            }
        }
        /// <summary>
        /// Sends X-FORMS_BASED_AUTH_ACCEPTED with the value f, which asks SharePoint not to fall
        /// back to forms-based login, so the NetworkCredential stays in use.
        /// </summary>
        static void clientContext_ExecutingWebRequest(object sender, WebRequestEventArgs e)
        {
            try
            {
                e.WebRequestExecutor.WebRequest.Headers.Add("X-FORMS_BASED_AUTH_ACCEPTED", "f");
            }
            catch
            {
                throw;
            }
        }
        public NetworkCredential GetCredentialsOrigen()
        {
            string username = txtUserSiteSearch.Text.Trim().Split(new string[] { @"\" }, StringSplitOptions.None)[1];
            string domain = txtUserSiteSearch.Text.Trim().Split(new string[] { @"\" }, StringSplitOptions.None)[0];
            string password = txtPasswordSiteSearch.Text.Trim();

            NetworkCredential credentials = new NetworkCredential(username, password, domain);
            return credentials;
        }
        /// <summary>
        /// The work after these calls runs on the UI thread, so DoEvents after the pause lets the
        /// wait cursor and any newly shown panels paint first.
        /// </summary>
        private void StartProgress()
        {
            Cursor = Cursors.WaitCursor;
            Thread.Sleep(200);
            Application.DoEvents();
        }

        /// <summary>
        /// Restores the cursor and pumps messages so the last status changes paint before the
        /// handler returns.
        /// </summary>
        private void CloseProgress()
        {
            Thread.Sleep(200);
            Cursor = Cursors.Default;
            Thread.Sleep(200);
            Application.DoEvents();
        }
        /// <summary>
        /// Maps the form's comparison symbols and the Spanish text operators to CAML operator
        /// element names, so "&gt;=" becomes "Geq" and "NoContenga" becomes "NotIncludes"; anything
        /// else returns an empty string.
        /// </summary>
        public string ConvertirOperador(string operador)
        {
            string operadorSP = string.Empty;
            if (operador == "=")
            {
                operadorSP = "Eq";
            }
            if (operador == ">")
            {
                operadorSP = "Gt";
            }
            if (operador == ">=")
            {
                operadorSP = "Geq";
            }
            if (operador == "<")
            {
                operadorSP = "Lt";
            }
            if (operador == "<=")
            {
                operadorSP = "Leq";
            }
            if (operador == "!=")
            {
                operadorSP = "Neq";
            }
            if (operador == "Contenga")
            {
                operadorSP = "Contains";
            }
            if (operador == "NoContenga")
            {
                operadorSP = "NotIncludes";
            }
            return operadorSP;
        }
        /// <summary>
        /// Makes a table whose columns are fieldNamesCol, adds one row per µ-separated string in
        /// ListInformation, then inserts a row made of internalName at index 0. internalName must
        /// have one entry per column. On any exception the error is logged and an empty table is
        /// returned instead.
        /// </summary>
        public DataTable ConvertListToDataTable(string[] fieldNamesCol, string[] ListInformation, string[] internalName)
        {
            DataTable dt = new DataTable();

            try
            {
                //Create columns 
                for (int i = 0; i < fieldNamesCol.Length; i++)
                {
                    dt.Columns.Add(fieldNamesCol[i]);
                }
                //Create rows
            foreach (string dataRow in ListInformation)
            {
                    DataRow dr = dt.NewRow();
                    string[] dataArrayRow = dataRow.Split(new string[] { "µ" }, StringSplitOptions.None);
                    for (int i = 0; i < dataArrayRow.Length; i++)
                    {
                        dr[i] = dataArrayRow[i];
                    }
                    dt.Rows.Add(dr);
             }
             DataRow dra = dt.NewRow();
             dra.ItemArray = internalName;
             dt.Rows.InsertAt(dra, 0);
            }
            catch (Exception ex)
            {
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                Cursor.Current = Cursors.Default;
                ReportarErrores("Error al convertir la lista en DataTable: " + ex.Message, "Error inesperado");
                dt = new DataTable();
            }
            return dt;
        }
        /// <summary>
        /// True when the table has a column with that name, as reported by
        /// DataColumnCollection.Contains.
        /// </summary>
        bool ContainColumn(string columnName, DataTable table)
        {
            bool control = false;
            DataColumnCollection columns = table.Columns;
            if (columns.Contains(columnName))
            {
                control = true;
            }
            else
            {
                control = false;
            }
            return control;
        }

        /// <summary>
        /// Keeps only ASCII letters and digits, so "Año 2021!" becomes "Ao2021".
        /// </summary>
        private string RemoveSpecialCharacters(string str)
        {
            string strClean = Regex.Replace(str, "[^0-9a-zA-Z]+", "");
            return strClean;
        }
        /// <summary>
        /// Removes everything from a &lt; to the nearest &gt;, so "&lt;b&gt;Hi&lt;/b&gt;" gives
        /// "Hi". The dot doesn't match a newline, so a tag broken across lines stays.
        /// </summary>
        public static string StripHTML(string input)
        {
            return Regex.Replace(input, "<.*?>", string.Empty);
        }
        /// <summary>
        /// Collects the direct replies of one item: rows whose "Parent Item ID" equals IdActual are
        /// formatted one after another as an HTML block with author, subject, body and ID. No match
        /// gives an empty string. It doesn't descend into replies of replies, and dtSite must have
        /// the five named string columns.
        /// </summary>
        public string ComentariosAnidados(DataTable dtSite, string IdRegistro,string IdActual, StringBuilder sb)
        {
            string userMensaje = string.Empty;
            string titleMensaje = string.Empty;
            string bodyMensaje = string.Empty;
            string conMensajes = string.Empty;
            string IdRow = string.Empty;
            var resulto = (from myRow in dtSite.AsEnumerable()
                           where myRow.Field<string>("Parent Item ID") == IdActual
                           select new { userMensajeRow = myRow.Field<string>("Created By"), titleMensajeRow = myRow.Field<string>("Subject"), bodyMensajeRow = myRow.Field<string>("Body"),IdRow= myRow.Field<string>("ID"), IdParent = myRow.Field<string>("Parent Item ID") }).ToList();
           
            if (resulto.Count() > 0)
            {
                string datosMessage = "";
                foreach (var myRow in resulto)
                {
                    userMensaje = myRow.userMensajeRow;
                    titleMensaje = myRow.titleMensajeRow;
                    bodyMensaje = myRow.bodyMensajeRow;
                    IdRow = myRow.IdRow;
                    datosMessage = datosMessage + "<b>related messages additional:</b><br/>Create  By: " + userMensaje + "<br/>Subject : " + titleMensaje + "<br/>Body : " + bodyMensaje + "<br/>ID : " + IdRow +"<br/><br/>";
                }
                conMensajes = datosMessage;
            }
            return conMensajes;
        }
        // Conection with site
        public void SiteSearchConnect()
        {
            if (contextConect == null)
            {
                lblErrorApp.Visible = true;
                lblErrorApp.ForeColor = Color.Red;
                lblErrorApp.Text = "Primero debe conectarse al sitio de SharePoint, dando clic en Conect";
                conexionSitio = 0;
            }
            else
            {
                lblErrorApp.ForeColor = Color.Green;
                lblErrorApp.Text = "Espere un segundo se estan validando la información";
                var ContextCon = this.GetContextOrigen();
              
               if (ContextCon == null)
                {
                    lblErrorApp.Visible = true;
                    lblErrorApp.ForeColor = Color.Red;
                    lblErrorApp.Text = "Algunos datos no sean agregado correctamente para conectarse,\n vuelva a conectarse dando clic en Conect";
                    conexionSitio = 0;
                }
                else
                {
                        conexionSitio = 1;
                        contextConect = ContextCon;
                        Microsoft.SharePoint.Client.Web web = contextConect.Web;
                        contextConect.Load(web);
                        contextConect.ExecuteQuery();
                }
            }
        }
        /// <summary>
        /// Returns true when the internal name is on the fixed list of system and display-only
        /// fields, compared exactly and case-sensitively. Those columns, ID and Attachments among
        /// them, never enter the template, and repeated names in the array don't change the result.
        /// </summary>
        public bool DetectarCamposNoRequeridos(string nombreCampo)
        {
            bool resultado = false;
            string[] nombresCamposNoRequeridos = {"ContentType","LinkFilenameNoMenu","LinkFilename","DocIcon","FileSizeDisplay","Edit","ParentVersionString","FolderChildCount","ItemChildCount","FileSizeDisplay","_CopySource","ParentLeafName","AppAuthor","AppEditor",
                "LinkTitleNoMenu","LinkTitleMenu", "LinkTitle","PreviewOnForm","FileType","ImageSize","SelectedFlag","NameOrTitle","RequiredField","Thumbnail","Preview",
                "URLwMenu","URLwMenu2","URLNoMenu","ThumbnailOnForm","DisplayResponseNoMenu","DisplayResponse","Completed","Facilities","DiscussionTitle","LinkDiscussionTitleNoMenu",
                "LinkDiscussionTitle", "LinkDiscussionTitle", "LinkDiscussionTitle2", "ReplyNoGif", "BodyAndMore", "Threading", "PersonViewMinimal", "LinkTemplateName", "WikiField", "Attachments", "CheckinComment",
                "ID","_UIVersionString","OffsiteParticipant","OffsiteParticipantReason","WorkflowOutcome","WorkflowLink","TaskGroup","RelatedItems","WorkflowName"};
            for (var i = 0; i < nombresCamposNoRequeridos.Length; i++)
            {
                if (nombreCampo == nombresCamposNoRequeridos[i])
                {
                    resultado = true;
                }
            }
            return resultado;
        }
        /// <summary>
        /// CreateDirectory also creates any missing parent folders, so a single call covers
        /// C:\DownloadSharePointListItemFile\Excel.
        /// </summary>
        public void VerificarCarpetaExistente(string nombreCarpeta)
        {
            if (!Directory.Exists(nombreCarpeta))
            {
                Directory.CreateDirectory(nombreCarpeta);
            }
        }
        /// <summary>
        /// Locks the credential boxes after Connect; DesbloquearBotonesLogueo, which every error
        /// handler calls, unlocks them.
        /// </summary>
        public void BloquearComponentesLogueo()
        {
            txturlSiteSearch.Enabled = false;
            txtUserSiteSearch.Enabled = false;
            txtPasswordSiteSearch.Enabled = false;
        }
        public void DesbloquearBotonesLogueo()
        {
            txturlSiteSearch.Enabled = true;
            txtUserSiteSearch.Enabled = true;
            txtPasswordSiteSearch.Enabled = true;
        }
        /// <summary>
        /// Reports whether some interface is up and counts as a real network. Loopback and tunnel
        /// types, interfaces slower than minimumSpeed bits per second, ones whose name or
        /// description contains "virtual", and the loopback adapter are skipped. It returns true on
        /// the first interface that passes.
        /// </summary>
        public static bool IsNetworkAvailable(long minimumSpeed)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
                return false;

            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback || nic.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                    continue;
                if (nic.Speed < minimumSpeed)
                    continue;
                if (nic.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0 || nic.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0)
                    continue;
                if (nic.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
                    continue;

                return true;
            }
            return false;


        }
        public void MostrarBotonError()
        {
            lblRutaErrores.Visible = true;
            lblTituloLogErrores.Visible = true;
        }
        /// <summary>
        /// Locks the list, drive and Connect controls during an export or import;
        /// DesbloquearOpcionesDescarga reopens them.
        /// </summary>
        public void BloquearOpcionesDescarga()
        {
            cbListOrigen.Enabled = false;
            cboxUnidad.Enabled = false;
            btnConectSiteSearch.Enabled = false;
        }
        public void DesbloquearOpcionesDescarga()
        {
            cbListOrigen.Enabled = true;
            cboxUnidad.Enabled = true;
            btnConectSiteSearch.Enabled = true;
        }
        /// <summary>
        /// Builds a one-column table from the values and then inserts an empty row at index 0.
        /// Loaded with headers, sheet row 1 is the header, row 2 stays blank and the values start
        /// at row 3. The validation range starts at row 2, and BuscarLookup searches from row 3.
        /// </summary>
        public static DataTable convertStringToDataTable(string[] data,string tituloColumna)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(tituloColumna);
            for (int i = 0; i < data.Length; i++)
            {
                DataRow dr = dt.NewRow();
                dr[tituloColumna] = data[i];
                dt.Rows.Add(dr);
            }
            DataRow dra = dt.NewRow();
            dt.Rows.InsertAt(dra, 0);
            return dt;
         }

        /// <summary>
        /// Reads the lookup source list and returns its values as "titlesµµids". It connects again
        /// with the form fields, and if that fails csite is null and the next line throws, ending
        /// the export in the caller's catch. Items arrive sorted ascending on the lookup field,
        /// folders included, but each one is prepended, so the result is descending: items A, B, C
        /// with ids 1, 2, 3 give "CµBµAµµ3µ2µ1".
        /// </summary>
        public string ConsultarLista(string idLista ,string idCampo)
        {
            string atributosList = string.Empty;
            string valueList = string.Empty;
            ClientContext csite = GetContextOrigen();

            CamlQuery consulta = new CamlQuery();
            Microsoft.SharePoint.Client.List lista = csite.Web.Lists.GetById(new Guid(idLista.Trim()));
            csite.Load(lista);
            csite.ExecuteQuery();
            // Escape keeps a field name with XML special characters from breaking the view XML.
            consulta.ViewXml = "<View  Scope='RecursiveAll'><OrderBy><FieldRef Name='"+ System.Security.SecurityElement.Escape(idCampo) + "' Ascending='TRUE' /></OrderBy></View>";
            ListItemCollection items = lista.GetItems(consulta);
            csite.Load(items);
            csite.ExecuteQuery();
            if (items.Count > 0){
            foreach (Microsoft.SharePoint.Client.ListItem item in items)
            {
                // Titles and ids are prepended together, so position k in both halves refers to
                // the same item; an empty field value concatenates as empty text.
                atributosList = item[idCampo] + "µ" + atributosList;
                valueList = item["ID"].ToString() + "µ" + valueList;
            }
            }
            //se quita el ultimo caracterSeparado
            if (atributosList.Length > 0)
            {
                atributosList = atributosList.Remove(atributosList.Length - 1, 1);
                valueList = valueList.Remove(valueList.Length - 1, 1);
            }
            //se le agrega un adicional para diferenciar los campos y los datos
            string devolverLista = atributosList + ("µµ") + valueList;
            return devolverLista;
        }
        /// <summary>
        /// True when nombreCampo equals any entry, compared exactly.
        /// </summary>
        public bool ConsultarRepetidosField(List<string> nombresInternos,string nombreCampo)
        {
            bool repetido = false;
            foreach (var x in nombresInternos)
            {
                if (nombreCampo == x)
                {
                    repetido = true;
                }
            }
            return repetido;
        }
        /// <summary>
        /// Returns VBA source for a FormatSheet macro that selects A6:J13 and sets the ColorIndex
        /// of its font.
        /// </summary>
        private static string GetMacro()
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("Sub FormatSheet()\n");
            sb.Append("  Range(\"A6:J13\").Select \n");
            sb.Append("  Selection.Font.ColorIndex = 3\n");
            sb.Append("End Sub");

            return sb.ToString();
        }
        /// <summary>
        /// Resolves a display name to SharePoint's user value "id;#title" by taking the first site
        /// user whose Title matches exactly, so "User One" with Id 12 gives "12;#User One". An
        /// empty name, or no match, falls back to the first site collection administrator. If there
        /// is none, First() throws and the row's catch reports it.
        /// </summary>
        public string GetUserListSite(Microsoft.SharePoint.Client.Web web, ClientContext clCtxt, string username)
        {
            if (username != string.Empty)
            {
                var siteUsers = web.SiteUsers.Where(user => user.Title == username);
                var results = clCtxt.LoadQuery(siteUsers);
                clCtxt.ExecuteQuery();
                if (results.Count() > 0)
                {
                    return results.First().Id + ";#" + results.First().Title;
                }
                else
                {
                    siteUsers = web.SiteUsers.Where(user => user.IsSiteAdmin == true);
                    results = clCtxt.LoadQuery(siteUsers);
                    clCtxt.ExecuteQuery();
                    return results.First().Id + ";#" + results.First().Title;
                }
            }
            else {
                var siteUsers = web.SiteUsers.Where(user => user.IsSiteAdmin == true);
                var results = clCtxt.LoadQuery(siteUsers);
                clCtxt.ExecuteQuery();
                return results.First().Id + ";#" + results.First().Title;
            }
           
        }
        /// <summary>
        /// Normalizes a date to slash form: text ending in d/m/y is kept, text ending in d-m-y has
        /// every dash replaced by /, and text ending in d m y has every space replaced by /. Other
        /// text, including values that end in a time, comes back unchanged.
        /// </summary>
        public string GetTypeDate(string fechaSiteItem)
        {
            string result = string.Empty;
            Regex pattern = new Regex(expFechaDMYLinea);
            bool isMatch = pattern.IsMatch(fechaSiteItem);
            if (isMatch)
            {
                result = fechaSiteItem;
            }
            else
            {
                pattern = new Regex(expFechaDMYLineaM);
                isMatch = pattern.IsMatch(fechaSiteItem);
                if (isMatch)
                {
                    result = fechaSiteItem.Replace("-", @"/");
                }
                else
                {
                    pattern = new Regex(expFechaDMYEspacio);
                    isMatch = pattern.IsMatch(fechaSiteItem);
                    if (isMatch)
                    {
                        result = fechaSiteItem.Replace(" ", @"/");
                    }
                    else {
                        result = fechaSiteItem;
                    }
                }
            }
            return result;
        }

        #endregion

    }
}
