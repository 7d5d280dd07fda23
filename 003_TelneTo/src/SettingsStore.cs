/*
 * Holds settings as key/value pairs in an in-memory table and moves them to and from an XML file.
 * Open and OpenDefault bind a store to a path and read the file if it exists. The typed getters
 * return the caller's default when a key is absent. LoadPropertiesAt and SavePropertiesAt copy
 * attribute-marked properties of any object under prefixed keys. Save runs the registered
 * callbacks and then writes the table to FileName.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using TelneTo.Document;

public partial class SettingsStore
{

    #region Fields (2) 

    private string _path;
    private readonly MSerializableHashtable _settings;

    #endregion Fields 


    #region Constructors (1) 

    public SettingsStore(string path)
    {
        _settings = new MSerializableHashtable();
        FileName = path;
    }

    #endregion Constructors 


    #region Properties (2) 

    public string FileName
    {
        get { return _path; }
        set { _path = value; }
    }

    public MSerializableHashtable Values
    {
        get { return _settings; }
    }

    #endregion Properties 


    #region Methods (19) 


    public static SettingsStore Open(string v)
    {
        // A missing file is not an error: the store starts empty and keeps the path, so a later
        // Save creates the file.
        if (File.Exists(v))
        {
            using (Stream fs = File.OpenRead(v))
                return Read(fs, v);
        }
        else
            return new SettingsStore(v);
    }

    public static SettingsStore Read(Stream stream, string path = "")
    {
        SettingsStore st = new SettingsStore(path);
        return SettingsStore.ReadFrom(stream, st);
    }

    public static SettingsStore OpenDefault()
    {
        // The folder is ApplicationData plus the application's company and product names. It is
        // created on first use, and settings.xml inside it is opened.
        string path =
          System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.CompanyName,
            Application.ProductName);

        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);

        return Open(System.IO.Path.Combine(path, "settings.xml"));
    }

    public object GetValue(string loc, object def)
    {
        if (Values.ContainsKey(loc))
            return Values[loc];
        return def;
    }

    public bool GetBool(string loc, bool def)
    {
        // The stored value must be boxed as exactly the requested type. For example, an int stored
        // under the key makes GetLong's unboxing cast throw InvalidCastException.
        if (Values.ContainsKey(loc))
            return (bool)Values[loc];
        return def;
    }

    public int GetInt(string loc, int def)
    {
        if (Values.ContainsKey(loc))
            return (int)Values[loc];
        return def;
    }

    public long GetLong(string loc, long def)
    {
        if (Values.ContainsKey(loc))
            return (long)Values[loc];
        return def;
    }

    public float GetFloat(string loc, float def)
    {
        if (Values.ContainsKey(loc))
            return (float)Values[loc];
        return def;
    }

    public double GetDouble(string loc, double def)
    {
        if (Values.ContainsKey(loc))
            return (double)Values[loc];
        return def;
    }

    public string GetString(string loc, string def)
    {
        if (Values.ContainsKey(loc))
            return (string)Values[loc];
        return def;
    }

    public void LoadProperties(string mydoc, object myobj)
    {
        LoadPropertiesAt(mydoc, TelneTo.Document.MSettingSaveLevels.Document, myobj);
    }

    public void LoadPropertiesAt(string mydoc, TelneTo.Document.MSettingSaveLevels level, object myobj)
    {
        Type mytype = typeof (SettingAttribute);

        foreach (PropertyInfo pr in myobj.GetType().GetProperties())
        {
            foreach (Attribute at in Attribute.GetCustomAttributes(pr, mytype))
            {
                SettingAttribute i = at as SettingAttribute;
                // SaveLevel is tested as bit flags, so an attribute matches when it shares any bit
                // with the requested level.
                if (i != null && (i.SaveLevel & level) != 0)
                {
                    // Keys join the prefix and the attribute name with a backslash, so prefix
                    // "Main" and name "Width" give "Main\Width".
                    string ts = mydoc + @"\" + i.Name;

                    // Enum properties are read through GetInt, with the current value as the
                    // default. This matches SavePropertiesAt, which stores enums as int.
                    if (pr.PropertyType.BaseType == typeof (Enum))
                        pr.SetValue(myobj, GetInt(ts, (int) pr.GetValue(myobj, null)), null);
                    else
                        pr.SetValue(myobj, GetValue(ts, pr.GetValue(myobj, null)), null);
                    // Only the first matching attribute on each property is used.
                    break;
                }
            }
        }
    }

    public void SetValue(string loc, object val)
    {
        Values[loc] = val;
    }

    public void SaveProperties(string mydoc, object myobj)
    {
        SavePropertiesAt(mydoc, TelneTo.Document.MSettingSaveLevels.Document, myobj);
    }

    public void SavePropertiesAt(string mydoc, TelneTo.Document.MSettingSaveLevels level, object myobj)
    {
        Type mytype = typeof (SettingAttribute);

        foreach (PropertyInfo pr in myobj.GetType().GetProperties())
        {
            foreach (Attribute at in Attribute.GetCustomAttributes(pr, mytype))
            {
                SettingAttribute i = at as SettingAttribute;
                if (i != null && (i.SaveLevel & level) != 0)
                {
                    string ts = mydoc + @"\" + i.Name;

                    if (pr.PropertyType.BaseType == typeof (Enum))
                        SetValue(ts, (int) pr.GetValue(myobj, null));
                    else
                        SetValue(ts, pr.GetValue(myobj, null));
                    break;
                }
            }
        }
    }

    public void Remove2(string loc)
    {
        Values.Remove(loc);
    }

    public void Clear2()
    {
        Values.Clear();
    }

    public void SaveAs(string path)
    {
        FileName = path;
        Save();
    }

    /// <summary>
    /// Writes the store to its FileName.
    /// </summary>
    public void Save()
    {
        // Each registered callback runs before the file is written, so any values it stores with
        // SetValue are saved too.
        _registered.ForEach(save => save());
        Save(FileName);
    }

    public void WriteTo(Stream ts)
    {
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        settings.IndentChars = "   ";
        // Disposing the writer flushes the XML to the stream, while the stream itself stays open
        // for the caller.
        using (XmlWriter xw = XmlWriter.Create(ts, settings))
        {
            Values.WriteXml(xw);
        }
    }

    #endregion Methods 

    #region Private Methods (2) 


    protected static SettingsStore ReadFrom(Stream fs, SettingsStore st)
    {
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.IgnoreWhitespace = true;
        settings.IgnoreComments = true;
        using (XmlReader xr = XmlReader.Create(fs, settings))
        {
            // Whitespace and comments are skipped, so ReadXml sees only content nodes. The store
            // that was passed in is filled and returned.
            st.Values.ReadXml(xr);
            return st;
        }
    }

    private bool Save(string path)
    {
        // File.Create replaces any existing file at the path. The method returns true whenever no
        // exception is thrown.
        using (FileStream fs = File.Create(path))
            WriteTo(fs);

        return true;
    }

    #endregion Private_Methods 
}
