/*
 * Checks that PropertyGrid builds one editor control per property of the selected object, choosing
 * the control from the property type and its Layout attribute, and groups the rows under category
 * headers that an ItemInitializing handler can fold. Edits made in the controls are written back
 * to the object and reported through ControlUpdating, while UpdateAllItems copies object values
 * back into the controls. A ReadOnly grid and the clamping of MDoubleEdit are checked as well.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TelneTo.UI;
using Xunit;

namespace ZalriZo.Tests.TelneTo
{
    public class PropertyGridTests
    {
        public enum Mode { A, B, C }

        /// <summary>
        /// Properties are picked to get each kind of editor: Layout(1) turns the int Count into an
        /// MTextEdit, Layout(7) turns Mode into a check box, Layout(10) turns Percent into a
        /// slider, and the getter-only Fixed gets a disabled control.
        /// </summary>
        public class Sample
        {
            [Category("Main")] public string Name { get; set; } = "n";
            [Category("Main"), Layout(1)] public int Count { get; set; } = 3;
            [Category("View")] public bool Flag { get; set; }
            [Category("View")] public double Size { get; set; } = 1.5;
            [Category("View")] public int Level { get; set; } = 2;
            [Category("View"), Layout(7)] public Mode Mode { get; set; } = Mode.B;
            [Category("View")] public Mode Kind { get; set; } = Mode.C;
            [Category("View"), Layout(10)] public int Percent { get; set; } = 40;
            public string Fixed => "f";
        }

        [Fact]
        public void SelectedObject_BuildsOneEditorPerPropertyByType_AndEditsWriteBack()
        {
            using (var grid = new PropertyGrid { Width = 300 })
            {
                var sample = new Sample();
                var updated = new List<string>();
                grid.ControlUpdating += (s, e) => updated.Add(e.TargetProperty.Name);
                // Each category is expanded only when its name is not "View", so the View group
                // starts folded.
                grid.ItemInitializing += (s, e) => e.IsChecked = e.Name != "View";
                grid.SelectedObject = sample;

                Assert.IsType<TextBox>(grid.FindControlByName("Name"));
                Assert.IsType<MTextEdit>(grid.FindControlByName("Count"));
                Assert.IsType<CustomCheckBox>(grid.FindControlByName("Flag"));
                Assert.IsType<MDoubleEdit>(grid.FindControlByName("Size"));
                Assert.IsType<MIntEdit>(grid.FindControlByName("Level"));
                Assert.IsType<CustomCheckBox>(grid.FindControlByName("Mode"));
                Assert.IsType<FocusComboBox>(grid.FindControlByName("Kind"));
                Assert.IsType<MIntEditAndSlider>(grid.FindControlByName("Percent"));
                Assert.False(grid.FindControlByName("Fixed").Enabled);
                // 1.5 is shown with two decimals, and the comma replacement covers cultures that
                // use a decimal comma.
                Assert.Equal("1.50", grid.FindControlByName("Size").Text.Replace(',', '.'));

                // One category header before each category, and the folded one hides its rows.
                Assert.Equal(1, grid.IndexOfProperty("Name"));
                // Main's header is row 0, Name row 1 and Count row 2, and View's header is row 3,
                // which puts Flag at row 4.
                Assert.Equal(4, grid.IndexOfProperty("Flag"));
                Assert.True(grid.GetGroupAt(grid.IndexOfProperty("Name")).IsExpanded);
                Assert.False(grid.GetGroupAt(grid.IndexOfProperty("Flag")).IsExpanded);

                ((TextBox)grid.FindControlByName("Name")).Text = "m";
                grid.FindControlByName("Count").Text = "12";
                ((CustomCheckBox)grid.FindControlByName("Flag")).Checked = true;
                ((MDoubleEdit)grid.FindControlByName("Size")).DoubleValue = 2.25;
                ((MIntEdit)grid.FindControlByName("Level")).IntValue = 9;
                ((CustomCheckBox)grid.FindControlByName("Mode")).Checked = true;
                ((MIntEditAndSlider)grid.FindControlByName("Percent")).IntValue = 75;
                // Each edit goes straight to the object, and checking the Mode box gives Mode.A.
                Assert.Equal(("m", 12, true, 2.25, 9, Mode.A, 75), (sample.Name, sample.Count, sample.Flag, sample.Size, sample.Level, sample.Mode, sample.Percent));
                // One ControlUpdating per edited control in edit order; Kind was not touched, so
                // it is missing.
                Assert.Equal(new[] { "Name", "Count", "Flag", "Size", "Level", "Mode", "Percent" }, updated);

                sample.Level = 4;
                grid.UpdateAllItems();
                Assert.Equal(4, ((MIntEdit)grid.FindControlByName("Level")).IntValue);
                // UpdateAllItems refreshes the controls from the object without raising
                // ControlUpdating, so the count stays at 7.
                Assert.Equal(7, updated.Count);
            }
        }

        [Fact]
        public void ReadOnlyGrid_ShowsEveryPropertyAsReadOnlyText()
        {
            using (var grid = new PropertyGrid { Width = 300, ReadOnly = true })
            {
                grid.SelectedObject = new Sample();
                // In a read-only grid even the double Size is shown in a read-only MTextEdit, not
                // an MDoubleEdit.
                var box = Assert.IsType<MTextEdit>(grid.FindControlByName("Size"));
                Assert.True(box.ReadOnly);
                box.Text = "9";
                // Setting the text from code still does not write back to the object.
                Assert.Equal(1.5, ((Sample)grid.SelectedObject).Size);
            }
        }

        [Fact]
        public void NumericEdit_ClampsToMinAndMax_AndRaisesValueChangedOnlyOnChange()
        {
            using (var edit = new MDoubleEdit { Digits = 1, MinValue = -2, MaxValue = 10 })
            {
                int changes = 0;
                edit.ValueChanged += (s, e) => changes++;
                edit.DoubleValue = 12;
                // 12 is clamped to MaxValue 10.
                Assert.Equal(10, edit.DoubleValue);
                edit.DoubleValue = 12;
                edit.DoubleValue = -5;
                // The second 12 clamps to the same 10 and raises nothing, so only the changes to
                // 10 and to -2 count.
                Assert.Equal((-2.0, 2), (edit.DoubleValue, changes));
                Assert.Equal("-2.0", edit.Text.Replace(',', '.'));
                // Raising MinValue above the current -2 clamps the value up to 0.
                edit.MinValue = 0;
                Assert.Equal(0, edit.DoubleValue);
            }
        }
    }
}
