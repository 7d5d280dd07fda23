using System;
using System.Collections.Generic;
using TelneTo.Document;

public partial class SettingsStore
{
    private readonly List<Action> _registered = new List<Action>();

    /// <summary>
    /// Loads the object's [Setting] properties of the given level now, and writes them back into
    /// the store each time it is saved.
    /// </summary>
    public void Register(string mydoc, MSettingSaveLevels level, object myobj)
    {
        LoadPropertiesAt(mydoc, level, myobj);
        _registered.Add(() => SavePropertiesAt(mydoc, level, myobj));
    }
}
