/*
 * Round-trips settings and documents through temporary files and checks the events and titles the
 * document classes produce. SettingsStore saves and loads attributed properties under a key
 * prefix, filtered by save level, into an XML file; Register also binds an object so each Save
 * writes it back. DocumentComponent, FileDialogManager and TextDocument are driven through file
 * paths, and each test uses a path with a new Guid and deletes the file in finally.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelneTo.Document;
using Xunit;

namespace ZalriZo.Tests.TelneTo
{
    public class SettingsStoreTests
    {
        public enum Mode { A, B, C }

        /// <summary>
        /// Four properties are marked User level; Scale has no level, so it uses the attribute's
        /// default. The initial values are the defaults that loads fall back to.
        /// </summary>
        public class Sample
        {
            [Setting("Count", MSettingSaveLevels.User)] public int Count { get; set; } = 1;
            [Setting("Name", MSettingSaveLevels.User)] public string Name { get; set; } = "x";
            [Setting("Tint", MSettingSaveLevels.User)] public Color Tint { get; set; } = Color.Red;
            [Setting("Mode", MSettingSaveLevels.User)] public Mode Mode { get; set; }
            [Setting("Scale")] public double Scale { get; set; } = 1.0;
        }

        [Fact]
        public void SaveAsAndOpen_RoundTripsPropertiesOfTheRequestedLevelOnly()
        {
            string path = Path.Combine(Path.GetTempPath(), "h4-settings-" + Guid.NewGuid() + ".xml");
            try
            {
                // A store made with a null path only gets a file through SaveAs.
                var store = new SettingsStore(null);
                // Only User-level properties are written, so Scale = 5 is left out, which the
                // ContainsKey check confirms.
                store.SavePropertiesAt("Main", MSettingSaveLevels.User, new Sample { Count = 7, Name = "abc", Tint = Color.FromArgb(10, 20, 30), Mode = Mode.C, Scale = 5 });
                store.SaveAs(path);

                var read = SettingsStore.Open(path);
                // Keys are the prefix and the setting name joined by a backslash.
                Assert.Equal(7, read.GetInt(@"Main\Count", 0));
                Assert.False(read.Values.ContainsKey(@"Main\Scale"));

                var target = new Sample();
                read.LoadPropertiesAt("Main", MSettingSaveLevels.User, target);
                // Scale keeps its default 1.0 because it was never saved.
                Assert.Equal(("abc", Color.FromArgb(10, 20, 30).ToArgb(), Mode.C, 1.0), (target.Name, target.Tint.ToArgb(), target.Mode, target.Scale));

                // Document level (the default of SettingAttribute) through LoadProperties/SaveProperties.
                read.SaveProperties("Doc", new Sample { Scale = 2.5 });
                // Save writes back to the file the store was opened from.
                read.Save();
                var doc = new Sample();
                SettingsStore.Open(path).LoadProperties("Doc", doc);
                Assert.Equal((2.5, 1), (doc.Scale, doc.Count));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SaveAs_WithANullStringProperty_SavesTheOtherValuesAndLeavesTheNullOut()
        {
            string path = Path.Combine(Path.GetTempPath(), "h4-null-" + Guid.NewGuid() + ".xml");
            try
            {
                var store = new SettingsStore(null);
                // A null Name is skipped rather than written, and the other values are still
                // saved.
                store.SavePropertiesAt("Main", MSettingSaveLevels.User, new Sample { Count = 4, Name = null });
                store.SaveAs(path);

                var read = SettingsStore.Open(path);
                Assert.Equal(4, read.GetInt(@"Main\Count", 0));
                Assert.False(read.Values.ContainsKey(@"Main\Name"));
                var target = new Sample();
                read.LoadPropertiesAt("Main", MSettingSaveLevels.User, target);
                // With no key for Name, loading leaves the object's default "x".
                Assert.Equal("x", target.Name);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Register_LoadsNow_AndWritesTheObjectBackOnEachSave()
        {
            string path = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid() + ".xml");
            try
            {
                // Made with a path, this store's Save writes to that path without SaveAs.
                var store = new SettingsStore(path);
                store.SetValue(@"Draw\Count", 3);
                var sample = new Sample();
                store.Register("Draw", MSettingSaveLevels.User, sample);
                // Register loads at once, so the value set before it reaches the object.
                Assert.Equal(3, sample.Count);
                sample.Count = 9;
                store.Save();
                // Save reads the registered object's current value, 9, not the 3 that was loaded.
                Assert.Equal(9, SettingsStore.Open(path).GetInt(@"Draw\Count", 0));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Open_MissingFile_GivesEmptyStoreAndDefaults()
        {
            // Opening a file that does not exist gives an empty store instead of throwing, so each
            // getter returns its default.
            var store = SettingsStore.Open(Path.Combine(Path.GetTempPath(), "h4-missing-" + Guid.NewGuid() + ".xml"));
            Assert.Equal(("d", 3), (store.GetString("k", "d"), store.GetInt("k", 3)));
        }
    }

    public class DocumentTests
    {
        [Fact]
        public void DocumentComponent_TitleFollowsPathAndModifiedFlag_NewFileResets()
        {
            using (var form = new Form())
            using (var doc = new DocumentComponent(null) { ProductName = "Prod" })
            {
                int modifiedChanges = 0, cleared = 0;
                doc.ModifiedChanged += (s, e) => modifiedChanges++;
                doc.Cleared += (s, e) => cleared++;
                doc.Form = form;
                doc.FilePath = Path.Combine(Path.GetTempPath(), "a.txt");
                // The title is the file name, then a resource string, then the product name.
                Assert.Equal("a.txt" + ResourceStrings.a(7484) + "Prod", form.Text);

                doc.Modified = true;
                // Setting Modified to the value it already has raises no second ModifiedChanged,
                // so the count stays at 1.
                doc.Modified = true;
                // Marking the document modified inserts a further resource string right after the
                // file name.
                Assert.Equal("a.txt" + ResourceStrings.a(7474) + ResourceStrings.a(7484) + "Prod", form.Text);
                Assert.Equal(1, modifiedChanges);

                doc.Modified = false;
                // NewFile clears the path and raises Cleared once.
                Assert.True(doc.NewFile());
                Assert.Null(doc.FilePath);
                Assert.Equal(1, cleared);
                // A new document's title starts with "TelneTo" plus the document's file extension.
                Assert.StartsWith("TelneTo" + doc.FileExtension, form.Text);

                doc.Saving += (s, e) => e.Cancel = true;
                // Once a Saving handler cancels, NewFile returns false and Cleared is not raised
                // again.
                Assert.False(doc.NewFile());
                Assert.Equal(1, cleared);
            }
        }

        [Fact]
        public void FileDialogManager_SaveThenOpen_ReportsTheSavedScale()
        {
            string path = Path.Combine(Path.GetTempPath(), "h4-scale-" + Guid.NewGuid() + ".txt");
            try
            {
                // The scale written by the saver is read back by the opener; FileSaved reports the
                // scale and file name on both save and open.
                var saver = new FileDialogManager { DefaultScale = 2.5f };
                float savedScale = 0;
                saver.FileSaved += (s, e) => savedScale = e.Scale;
                Assert.True(saver.SaveFile(path));

                var opener = new FileDialogManager();
                FileScaleEventArgs opened = null;
                opener.FileSaved += (s, e) => opened = e;
                Assert.True(opener.OpenFile(null, path));
                Assert.Equal((2.5f, 2.5f, path), (savedScale, opened.Scale, opened.FileName));

                // A missing file makes OpenFile return false.
                Assert.False(opener.OpenFile(null, path + ".missing"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TextDocument_HeaderLinesRoundTrip_AndEmptyAuthorGetsFallback()
        {
            string path = Path.Combine(Path.GetTempPath(), "h4-text-" + Guid.NewGuid() + ".txt");
            try
            {
                string nl = Environment.NewLine;
                // The file's lines are title, an empty author line, notes, revision and then the
                // body.
                File.WriteAllText(path, "Title" + nl + nl + "Notes" + nl + "R2" + nl + "body");
                var doc = TextDocument.Load(path);
                // The empty author line is replaced by a resource-string fallback on load.
                Assert.Equal(("Title", ResourceStrings.a(7428), "Notes", "R2", "body"), (doc.Title, doc.Author, doc.Notes, doc.Revision, doc.Content));

                doc.Author = "Me";
                doc.Save();
                var again = TextDocument.Load(path);
                Assert.Equal(("Title", "Me", "Notes", "R2", "body"), (again.Title, again.Author, again.Notes, again.Revision, again.Content));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
