/*
 * Keeps vertex array formats in a table keyed by integer id and owns the formats it holds. Remove
 * and Clear dispose each format as they drop it, and Dispose clears the whole table.
 */
using System;
using System.Collections.Generic;

namespace MsfView.OpenGL
{
    public class GLDrawFormats : IDisposable
    {
        readonly Dictionary<int, GLDrawFormat> m_formatTable = new Dictionary<int, GLDrawFormat>();

        /// <summary>
        /// Throws KeyNotFoundException for an id that was never added, so check Contains first.
        /// </summary>
        public GLDrawFormat this[int id] => m_formatTable[id];

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        public bool Contains(int id)
        {
            return m_formatTable.ContainsKey(id);
        }
        /// <summary>
        /// Replaces any format already stored at this id without disposing it.
        /// </summary>
        public void Add(int id, GLDrawFormat drawFormat)
        {
            m_formatTable[id] = drawFormat;
        }
        public void Remove(int id)
        {
            if (Contains(id))
            {
                var format = m_formatTable[id];
                m_formatTable.Remove(id);
                format.Dispose();
            }
        }
        public void Clear()
        {
            foreach (var format in m_formatTable)
            {
                format.Value.Dispose();
            }
            m_formatTable.Clear();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Clear();
            }
        }
    }
}
