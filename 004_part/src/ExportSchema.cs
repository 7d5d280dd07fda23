/*
 * Holds a ColumnSource, a width and a height that can be set freely, plus an ordered list of
 * column names that grows only through AddColumn; Columns returns a read-only wrapper over that
 * list, so it also shows columns added later.
 */
using System.Collections.Generic;

public class ExportSchema
{
  private ColumnSource owner;
  private int width;
  private int height;
  private readonly List<string> columns = new List<string>();
  public IReadOnlyList<string> Columns
  {
    get
    {
      return this.columns.AsReadOnly();
    }
  }

  public ColumnSource Owner
  {
    get
    {
      return this.owner;
    }

    set
    {
      this.owner = value;
    }
  }

  public int Width
  {
    get
    {
      return this.width;
    }

    set
    {
      this.width = value;
    }
  }

  public int Height
  {
    get
    {
      return this.height;
    }

    set
    {
      this.height = value;
    }
  }

  public void AddColumn(string column)
  {
    this.columns.Add(column);
  }
}
