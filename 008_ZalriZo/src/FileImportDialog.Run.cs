using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using ZalriZo.Data;
using Properties = ZalriZo.Properties;

/// <summary>
/// FileImportDialog's reading of the chosen log and the import behind OK.
/// </summary>
internal partial class FileImportDialog
{
    /// <summary>
    /// The controls' places and sizes came from the dialog's .resx, which is missing: they are
    /// stacked plainly from top to bottom, the options table in two columns.
    /// </summary>
    private void LayOutPlainly()
    {
        FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        itemsEditorLayout.ColumnCount = 2;
        itemsEditorLayout.AutoSize = true;
        foreach (Control control in new Control[] { dataFilePath, selectDataFileButton, label2, pathFilePath, selectPathFileButton, itemsGrid, itemsEditorLayout, outputPathLabel, exportDir, okButton, cancelButton })
        {
            if (control is C1.Win.C1Input.C1TextBox || control == itemsGrid)
                control.Width = 560;
            panel.Controls.Add(control);
        }
        foreach (FlowLayoutPanel row in new[] { offsetLayout, pathRecordTimeLayout, itemsEditor })
            row.AutoSize = true;
        Controls.Add(panel);
        ClientSize = new Size(600, 640);
    }

    /// <summary>
    /// Reads the chosen log: through ParameterFileLoader when its companion file (same name, the
    /// extension that loader asks for) lies beside it, else through SheetLoader; then shows its
    /// time span. A log that reads as neither is reported and leaves no log chosen.
    /// </summary>
    private void LoadDataFile()
    {
        string path = dataFilePath.Text;
        try
        {
            if (File.Exists(Path.ChangeExtension(path, ResourceStrings.Get(49184))))
            {
                parameterFileLoader.Load(path);
                exportInfo = parameterFileLoader;
            }
            else
            {
                sheetLoader.Read(path);
                exportInfo = sheetLoader;
            }
        }
        catch (Exception e)
        {
            exportInfo = null;
            MessageHelper.ShowError(new[] { Properties.Resources.ghh, e.Message });
            return;
        }
        UpdateFileInfo();
    }

    /// <summary>
    /// Imports the log, its trajectory and calibration and the listed scans into the open project's
    /// data folder: ImportWorker runs on a StepWorker while the dialog waits with its caption showing
    /// the step, then ImportCompleted hands the worker to the session, which puts its outputs in
    /// place. The outcome is shown; true when the import went through.
    /// </summary>
    private bool Prepare(int code, string timeZoneId)
    {
        Settings2 session = AppState2.Session;
        if (originCheckButton.Checked)
        {
            session.OriginX = originX.Value;
            session.OriginY = originY.Value;
        }
        SheetMetadata log = exportInfo.Data;
        ImportWorker import = new ImportWorker();
        import.BaseName = Path.Combine(AppState2.Locale.FolderPath, Path.GetFileNameWithoutExtension(dataFilePath.Text));
        import.DataSource = exportInfo;
        import.Files = new[] { Properties.Resources.LoadingMessage, Properties.Resources.LoadingMessage, Properties.Resources.LoadingMessage, Properties.Resources.LoadingMessage };
        import.Properties = new DataProperties
        {
            InsFilePath = dataFilePath.Text,
            InsPpFilePath = exportDir.Text,
            IniFilePath = pathFilePath.Text,
            Epsg = code,
            TimeZoneId = timeZoneId,
            OffsetZ = refechaRadioButton.Checked ? offsetZ.Value : 0.0,
            MinDistance = session.OriginX,
            MaxDistance = session.OriginY,
            LogStartTime = log.StartTimeUtc,
            LogEndTime = log.EndTimeUtc,
            CenterLat = log.CenterY,
            CenterLon = log.CenterX,
            ModelName = log.Label,
            ScnFilePaths = Items.ToArray(),
        };

        bool result = false;
        Exception error = null;
        bool done = false;
        StepWorker worker = new StepWorker();
        worker.DoWork += import.DoWork;
        worker.ProgressChanged += (sender, e) => Text = e.UserState as string;
        worker.RunWorkerCompleted += (sender, e) =>
        {
            error = e.Error;
            result = error == null && (bool)e.Result;
            done = true;
        };
        UseWaitCursor = true;
        Enabled = false;
        worker.RunWorkerAsync();
        while (!done)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        Enabled = true;
        UseWaitCursor = false;

        if (result)
        {
            try
            {
                AppState2.RaiseNotified(this, AppEvent.ImportCompleted, import);
            }
            catch (Exception e)
            {
                error = e;
            }
        }
        if (error != null)
        {
            MessageHelper.ShowError(new[] { Properties.Resources.ghh, error.Message });
            return false;
        }
        FixComplete(result ? ImportErrorKind.Success : ImportErrorKind.NoChange);
        return result;
    }
}
