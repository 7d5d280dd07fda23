/*
 * Keeps the state of one settings editing session (caption, message and draw settings) and listens
 * to application context events from construction on. Reset clears that state, saves the editor
 * and drops the preview before raising a Save or Open action.
 */
using TelneTo;

internal partial class SettingsSession {
    private string _settingFile;
    private string _editingSetting;
    private DrawSettings _settingsForSaving;

    /// <summary>
    /// 생성자
    /// </summary>
    internal SettingsSession() {
        AppHub.ContextChanged += this.AppHub_ContextChanged;
    }

    // 프로퍼티
    internal string Caption {
        get { return _settingFile; }
        private set { _settingFile = value; }
    }
    internal string Message {
        get { return _editingSetting; }
        private set { _editingSetting = value; }
    }
    internal DrawSettings Settings {
        get { return _settingsForSaving; }
        private set { _settingsForSaving = value; }
    }

    // 메쏘드
    internal void Reset(bool saveSymbolColors) {
        string sf = null;
        _editingSetting = null;
        Caption = sf;
        Editor?.Save();
        Preview?.Dispose();
        Preview = null;
        Settings = null;
        // True raises CloseAction.Save, false raises CloseAction.Open.
        AppHub.Raise(this, saveSymbolColors ? CloseAction.Save : CloseAction.Open, null);
    }

    // 이벤트
    private void AppHub_ContextChanged(object sender, ContextEventArgs e) {
        switch (e.Occurrence) {
            case CloseAction.FileChanged: {
                // Re-imports from the path held in _editingSetting, so Settings and that path must
                // be set when this event arrives.
                Settings.Import(_editingSetting);
                break;
            }

            case CloseAction.ColorsLoaded: {
                OnSymbolColorsLoaded((string)e.CommandValue);
                break;
            }
        }
    }
}
