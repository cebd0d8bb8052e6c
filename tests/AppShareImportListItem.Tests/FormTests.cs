/*
 * Drives the form end to end through its named controls, against a private copy of the demo site.
 * Each test copies site.xml to a temporary file, names it in SHAREPOINT_SITE_FILE and shows the
 * form; Dispose closes the form and deletes the copy. Conectar, ElegirLista and Exportar build on
 * one another, so most tests connect as DOMINIO\ana, pick a list and export its workbook. They
 * then check the controls, the workbook, the log under Formulario.path, or the site file read back
 * through Items. Parallel runs are disabled because the tests share environment variables, the log
 * and the workbook paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using OfficeOpenXml;
using Xunit;
using Formulario = AppShareImportListItem.AppShareImportListItem;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppShareImportListItem.Tests
{
    // The form as Program starts it, shown under Xvfb, on a temporary copy of the demo site.
    public sealed class FormTests : IDisposable
    {
        private const string Url = "http://localhost/sites/demo";
        /// <summary>
        /// GetTempFileName creates an empty file, which the constructor overwrites with the demo
        /// site, so imports never change the shipped site.xml.
        /// </summary>
        private readonly string sitio = Path.GetTempFileName();
        private readonly Formulario form = new Formulario();

        public FormTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site.xml"), sitio, true);
            // The variable is process-wide. Only one test runs at a time, so no other test can
            // repoint it during a run.
            Environment.SetEnvironmentVariable("SHAREPOINT_SITE_FILE", sitio);
            form.Show();
            // DoEvents pumps the messages that Show queued, so the form has finished showing
            // before the test reads its controls.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
            File.Delete(sitio);
        }

        private T Control<T>(string nombre) where T : Control
        {
            // Find searches nested containers too. Single throws when the name matches no control
            // or several, so a renamed control fails the test at once.
            return (T)form.Controls.Find(nombre, true).Single();
        }

        private void Conectar(string url, string usuario)
        {
            Control<TextBox>("txturlSiteSearch").Text = url;
            Control<TextBox>("txtUserSiteSearch").Text = usuario;
            Control<TextBox>("txtPasswordSiteSearch").Text = "clave";
            // PerformClick runs the click handler on this thread, so the outcome can be asserted
            // on the next line.
            Control<Button>("btnConectSiteSearch").PerformClick();
        }

        private string ElegirLista(string titulo)
        {
            Conectar(Url, @"DOMINIO\ana");
            ComboBox listas = Control<ComboBox>("cbListOrigen");
            // FindStringExact gives -1 when no item has that title, which leaves no list selected.
            listas.SelectedIndex = listas.FindStringExact(titulo);
            // Drive text, rootFolder, the Excel folder and the list title make the path at which
            // the tests expect the exported .xlsm workbook.
            return Control<ComboBox>("cboxUnidad").Text + Formulario.rootFolder + @"\Excel\" + titulo + ".xlsm";
        }

        private ExcelPackage Exportar()
        {
            string libro = ElegirLista("Proyectos");
            Control<Button>("btnExpotarPlantillaList").PerformClick();
            // The caller owns the package and disposes it;
            // Import_AddsTheGoodRowsAndReportsTheBadOne also saves edits through it.
            return new ExcelPackage(new FileInfo(libro));
        }

        private XElement[] Items(string lista)
        {
            // The copy is reloaded from disk on each call. Items come in document order, and the
            // stub appends new items, so imported rows follow the existing ones.
            return XDocument.Load(sitio).Root.Elements("List").Single(l => (string)l.Attribute("Title") == lista).Elements("Item").ToArray();
        }

        [Fact]
        public void Start_FillsDrivesAndLeavesListDriveExportAndImportDisabled()
        {
            Assert.NotEmpty(Control<ComboBox>("cboxUnidad").Items);
            Assert.False(Control<ComboBox>("cbListOrigen").Enabled);
            Assert.False(Control<ComboBox>("cboxUnidad").Enabled);
            Assert.False(Control<Button>("btnExpotarPlantillaList").Enabled);
            Assert.False(Control<Button>("btnImportarPlantillaList").Enabled);
        }

        [Fact]
        public void Connect_ListsTheSiteListsAndEnablesExportAndImport()
        {
            Conectar(Url, @"DOMINIO\ana");

            ComboBox listas = Control<ComboBox>("cbListOrigen");
            // Items are AtributosList objects, so their titles are compared rather than their
            // display text.
            Assert.Equal(new[] { "Ciudades", "Proyectos" }, listas.Items.Cast<Formulario.AtributosList>().Select(l => l.Title));
            Assert.True(listas.Enabled);
            Assert.True(Control<Button>("btnExpotarPlantillaList").Enabled);
            Assert.True(Control<Button>("btnImportarPlantillaList").Enabled);
            // After a good connection, the user box is locked.
            Assert.False(Control<TextBox>("txtUserSiteSearch").Enabled);
            Assert.False(Control<Label>("lblSiteSearchError").Visible);
        }

        [Fact]
        public void Connect_FailureShowsTheErrorAndReachesTheLog()
        {
            // Day, month and year are joined without padding or separators, as the log name
            // expects. The file is deleted so that only this test's entries are checked.
            string dat = DateTime.Now.Day.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString();
            string log = Formulario.path + @"\log" + dat + ".txt";
            File.Delete(log);

            // The user name lacks the DOMINIO\ part used by the connections that succeed, and the
            // test expects that to fail and be logged.
            Conectar(Url, "ana");
            Label error = Control<Label>("lblSiteSearchError");
            Assert.True(error.Visible);
            Assert.StartsWith("Error no se puedo conectar al sitio, detalle del error", error.Text);
            Assert.Contains("Error al cargar contento de Sharepoint", File.ReadAllText(log));

            // A URL other than the demo site must give the URL message instead, and export must
            // stay disabled.
            Conectar("http://localhost/sites/otro", @"DOMINIO\ana");
            Assert.StartsWith("Error no se puedo conectar al sitio, Verifique la URL", error.Text);
            Assert.False(Control<Button>("btnExpotarPlantillaList").Enabled);
        }

        [Fact]
        public void Export_WritesTheTemplateWorkbook()
        {
            using (ExcelPackage libro = Exportar())
            {
                ExcelWorksheet hoja = libro.Workbook.Worksheets["Proyectos"];
                // Reads one row as cell texts, from column 1 to the last used column.
                string[] Fila(int fila) => Enumerable.Range(1, hoja.Dimension.End.Column).Select(c => hoja.Cells[fila, c].Text).ToArray();
                Assert.Equal(new[] { "Title", "Modified", "Created", "Created By", "Modified By", "Estado", "Etiquetas", "Presupuesto", "Ciudad", "Sedes", "Responsable", "Fecha de entrega" }, Fila(1));
                Assert.Equal(new[] { "Title", "Modified", "Created", "Author", "Editor", "Estado", "Etiquetas", "Presupuesto", "Ciudad", "Sedes", "Responsable", "FechaEntrega" }, Fila(2));
                // Row 3 holds TypeAsString, not FieldTypeKind, which keeps LookupMulti apart from
                // Lookup; rows 2 and 3 must stay hidden.
                Assert.Equal(new[] { "Text", "DateTime", "DateTime", "User", "User", "Choice", "MultiChoice", "Number", "Lookup", "LookupMulti", "User", "DateTime" }, Fila(3));
                Assert.True(hoja.Row(2).Hidden);
                Assert.True(hoja.Row(3).Hidden);

                ExcelWorksheet ciudad = libro.Workbook.Worksheets["Ciudad"];
                // A lookup sheet lists title and ID from row 3, in the site's item order, so Lima
                // is shown with ID 3.
                Assert.Equal(new[] { "Madrid", "Lima", "Bogotá" }, Enumerable.Range(3, 3).Select(f => ciudad.Cells[f, 1].Text));
                Assert.Equal(new[] { "1", "3", "2" }, Enumerable.Range(3, 3).Select(f => ciudad.Cells[f, 2].Text));
                Assert.Equal(new[] { "Pendiente", "En curso", "Terminado" }, Enumerable.Range(3, 3).Select(f => libro.Workbook.Worksheets["Estado"].Cells[f, 1].Text));
                Assert.Equal("Web", libro.Workbook.Worksheets["Etiquetas"].Cells[3, 1].Text);
                Assert.NotNull(libro.Workbook.Worksheets["Sedes"]);

                Assert.Equal(new[] { "F4", "G4", "I4", "J4" }, hoja.DataValidations.Select(v => v.Address.Address).OrderBy(a => a));
                // The list source is rows 2 to 5 of Estado's own sheet; its three choices sit on
                // rows 3 to 5.
                Assert.Equal("=Estado!A$2:A$5", hoja.DataValidations.AsEnumerable().OfType<OfficeOpenXml.DataValidation.Contracts.IExcelDataValidationList>().Single(v => v.Address.Address == "F4").Formula.ExcelFormula);
                Assert.Contains("Private Sub Worksheet_Change", hoja.CodeModule.Code);
                // Columns 7 and 10 are Etiquetas and Sedes, the multi-value columns, and the
                // change macro must name exactly these.
                Assert.Contains("Target.Column = 7 Or Target.Column = 10", hoja.CodeModule.Code);
            }
        }

        [Fact]
        public void Export_DropdownRefusesBlanksOnlyForRequiredFields()
        {
            using (ExcelPackage libro = Exportar())
            {
                var validaciones = libro.Workbook.Worksheets["Proyectos"].DataValidations.ToDictionary(v => v.Address.Address);
                // AllowBlank follows Required, so Estado must be required and Ciudad optional in
                // the demo site.
                Assert.False(validaciones["F4"].AllowBlank);
                Assert.True(validaciones["I4"].AllowBlank);
            }
        }

        [Fact]
        public void Import_AddsTheGoodRowsAndReportsTheBadOne()
        {
            using (ExcelPackage libro = Exportar())
            {
                ExcelWorksheet hoja = libro.Workbook.Worksheets["Proyectos"];
                // Maps each internal name in hidden row 2 to its column number, so rows can be
                // filled by name.
                var columnas = Enumerable.Range(1, hoja.Dimension.End.Column).ToDictionary(c => hoja.Cells[2, c].Text);
                // The rows land on sheet rows 4, 5 and 6. The middle one has a non-numeric
                // Presupuesto and must be rejected. Multi-values are separated by "; ", and the
                // first FechaEntrega is day/month/year text with a Spanish a. m. marker.
                var filas = new[]
                {
                    new Dictionary<string, string> { { "Title", "Migración" }, { "Estado", "Pendiente" }, { "Etiquetas", "Web; Datos" }, { "Presupuesto", "2500" }, { "Ciudad", "Lima" }, { "Sedes", "Madrid; Bogotá" }, { "Responsable", "Ana Pérez" }, { "FechaEntrega", "15/03/2025 10:30:00 a. m." } },
                    new Dictionary<string, string> { { "Title", "Roto" }, { "Estado", "Pendiente" }, { "Presupuesto", "mucho" } },
                    new Dictionary<string, string> { { "Title", "Intranet" }, { "Estado", "Terminado" }, { "Ciudad", "Madrid" }, { "Responsable", "Luis Gómez" } },
                };
                for (int n = 0; n < filas.Length; n++)
                {
                    foreach (var valor in filas[n])
                    {
                        // Data starts at row 4 under the three header rows, so n = 1 writes "Roto"
                        // to row 5, the row named in the error.
                        hoja.Cells[4 + n, columnas[valor.Key]].Value = valor.Value;
                    }
                }
                // A date typed in Excel is stored as a number.
                hoja.Cells[6, columnas["FechaEntrega"]].Value = new DateTime(2025, 4, 1, 15, 5, 0).ToOADate();
                // The workbook must be saved and disposed before the import opens the same file.
                libro.Save();
            }

            // Dates are written in local time; Bogotá is UTC-5 all year.
            Environment.SetEnvironmentVariable("TZ", "America/Bogota");
            // ClearCachedData drops the cached local zone so that TZ takes effect in this process.
            // The finally block restores both steps even if the import throws.
            TimeZoneInfo.ClearCachedData();
            try
            {
                Control<Button>("btnImportarPlantillaList").PerformClick();
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", null);
                TimeZoneInfo.ClearCachedData();
            }

            XElement[] items = Items("Proyectos");
            // The site starts with item 1. A new item gets the largest ID plus 1, so the rejected
            // row leaves no gap and Intranet gets 3.
            Assert.Equal(new[] { "Portal interno", "Migración", "Intranet" }, items.Select(i => (string)i.Attribute("Title")));
            Assert.Equal(new[] { "1", "2", "3" }, items.Select(i => (string)i.Attribute("ID")));
            // Lookup and user values are stored as id;#title, so Lima with ID 3 gives 3;#Lima, and
            // LookupMulti pairs are joined by ;#.
            Assert.Equal("3;#Lima", (string)items[1].Attribute("Ciudad"));
            Assert.Equal("1;#Madrid;#2;#Bogotá", (string)items[1].Attribute("Sedes"));
            Assert.Equal("Web; Datos", (string)items[1].Attribute("Etiquetas"));
            Assert.Equal("7;#Ana Pérez", (string)items[1].Attribute("Responsable"));
            // 10:30 local time in UTC-5 is stored as 15:30Z, and the OADate for 15:05 on row 6
            // becomes 20:05Z.
            Assert.Equal("2025-03-15T15:30:00Z", (string)items[1].Attribute("FechaEntrega"));
            Assert.Equal("2025-04-01T20:05:00Z", (string)items[2].Attribute("FechaEntrega"));
            Assert.Equal("9;#Luis Gómez", (string)items[2].Attribute("Responsable"));
            // lblErrorApp is a TextBox despite its prefix; the log holds the validation detail.
            Assert.Equal("No se pudo importar la fila 5 a la lista", Control<TextBox>("lblErrorApp").Text);
            Assert.Contains("No se pudo importar la fila 5: Invalid Number value", File.ReadAllText(Formulario.path + @"\log" + DateTime.Now.Day + DateTime.Now.Month + DateTime.Now.Year + ".txt"));
            // Created must be left marked read-only in the site file after the import.
            Assert.Equal("true", (string)XDocument.Load(sitio).Descendants("Field").First(f => (string)f.Attribute("Name") == "Created").Attribute("ReadOnly"));
        }

        [Fact]
        public void Import_WithoutWorkbookSaysTheFileDoesNotExist()
        {
            // File.Delete does not throw when the file is already absent. The import must then
            // stop without adding any Ciudades items.
            File.Delete(ElegirLista("Ciudades"));

            Control<Button>("btnImportarPlantillaList").PerformClick();

            Assert.Equal("El archivo no existe", Control<TextBox>("lblErrorApp").Text);
            Assert.Equal(3, Items("Ciudades").Length);
        }

        [Fact]
        public void UserValue_IsIdAndTitleOfTheUserOrOfTheFirstSiteAdmin()
        {
            Conectar(Url, @"DOMINIO\ana");
            var contexto = form.contextConect;

            // A matching title gives that user's id;#title. An unknown or empty name falls back to
            // user 1, the site admin.
            Assert.Equal("7;#Ana Pérez", form.GetUserListSite(contexto.Web, contexto, "Ana Pérez"));
            Assert.Equal("1;#Administrador", form.GetUserListSite(contexto.Web, contexto, "Nadie"));
            Assert.Equal("1;#Administrador", form.GetUserListSite(contexto.Web, contexto, string.Empty));
        }

        [Fact]
        public void Links_HandTheirFoldersToExplorer()
        {
            string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string registro = Path.Combine(carpeta, "abiertas.txt");
            string explorer = Path.Combine(carpeta, "explorer.exe");
            // A shell script named explorer.exe appends its first argument to the record. Put
            // first on PATH, it runs instead of any real explorer.exe, so each folder the links
            // open becomes one line.
            File.WriteAllText(explorer, "#!/bin/sh\necho \"$1\" >> \"" + registro + "\"\n");
            // The script needs the execute bit before it can be launched, so the test waits for
            // chmod to finish.
            System.Diagnostics.Process.Start("chmod", "+x " + explorer).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // PATH entries are separated by ":" here, as on Unix; the old value is restored in
            // finally.
            Environment.SetEnvironmentVariable("PATH", carpeta + ":" + path);
            try
            {
                LinkLabel archivos = Control<LinkLabel>("lblRutaArchivos");
                // The link text is replaced, and the script must receive exactly that text.
                archivos.Text = "/" + Formulario.rootFolder;
                Assert.Equal(archivos.Text, Abrir(archivos, registro, 1));
                // Mono splits the argument string as a shell does, so a Windows path loses its
                // backslashes on the way to explorer.exe.
                Assert.Equal(Formulario.path.Replace(@"\", ""), Abrir(Control<LinkLabel>("lblRutaErrores"), registro, 2));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(carpeta, true);
            }
        }

        private static string Abrir(LinkLabel enlace, string registro, int abiertas)
        {
            // OnLinkClicked is protected, so reflection calls it to raise LinkClicked as a click
            // on the label's first link would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(enlace, new object[] { new LinkLabelLinkClickedEventArgs(enlace.Links[0]) });
            // The script runs in another process, so the loop polls every 100 ms, up to 100 times,
            // until the record has the expected number of lines. The last line is then the newest
            // argument.
            for (int espera = 0; espera < 100 && (!File.Exists(registro) || File.ReadAllLines(registro).Length < abiertas); espera++)
            {
                Thread.Sleep(100);
            }
            return File.ReadAllLines(registro).Last();
        }
    }
}
