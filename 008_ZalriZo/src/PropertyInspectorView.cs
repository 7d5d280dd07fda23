/*
 * Shows the document's display settings in a property grid and sends edits out as InfoProvider
 * notifications. When a document opens or closes, it wraps the settings for the grid if the edit
 * mode is at least Editing, and otherwise clears the grid. After loading, every item is expanded,
 * then each category whose label lacks a resource string is collapsed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriZo.Properties;

internal sealed partial class PropertyInspectorView : UserControl, IPanelHost
{

    public PropertyInspectorView()
    {
        this.InitializeComponent();

        AppState2.Notified += this.m_onViewerChanged;
    }


    TitlePanel IPanelHost.PanelTitle
    {
        get { return titlePanel; }
    }


    public void ThemeChanged(object theme)
    {
        if (theme != null)
        {
            C1.Win.C1Themes.C1Theme c1theme = theme as C1.Win.C1Themes.C1Theme;
            // The selected-item colour is taken from the theme's selection back colour.
            propertyGrid.SelectedItemWithFocusBackColor = c1theme.GetColor("SelectionBackColor");
        }
    }

    private void m_onViewerChanged ( object sender, ValueChangedEventArgs e )
    {
        // ドキュメントの読込／終了時に表示設定を切り替える
        if (e.Source == AppEvent.DocOpened || e.Source == AppEvent.DocClosed)
        {
            // Both opening and closing run this check, so the grid is filled only in an editing
            // mode.
            if (AppState2.Locale.EditMode >= EditMode.Editing)
            {
                propertyGrid.SelectedObject = new ViewSettingsWrapper(AppState2.Locale.DisplaySettings);
                // The label width is set before the layout pass, which then expands and collapses
                // the categories.
                propertyGrid.LabelColumnWidth = 134;
                this.m_onInfoListLayoutChanged();
            }
            else
            {
                propertyGrid.SelectedObject = null;
            }
        }
    }

    private void m_onInfoListLayoutChanged()
    {
        propertyGrid.ExpandAllGridItems();

        foreach (GridItem g in propertyGrid.RootGridItem.GridItems)
        {
            // 指定のカテゴリ以外は折りたたんで表示する
            if (g.GridItemType != GridItemType.Category || g.Label == null || g.Label.Contains(Resources.gms))
            {
                continue;
            }
            g.Expanded = false;
        }
    }

    private void m_onInfoListValueChanged(object sender, PropertyValueChangedEventArgs e)
    {
        // The property change event args are passed as the value so that listeners can read which
        // property changed.
        AppState2.RaiseNotified(this, AppEvent.InfoProvider, e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
