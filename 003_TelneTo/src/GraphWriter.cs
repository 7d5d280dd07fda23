/*
 * Writes an fd mesh in binary form. The constructor numbers the points in l through r and the
 * faces in m through d_, and sets t to -1 on the record a of every fs held by a face. Write then
 * hands the writer to WriteMesh. A record is written in full only while its t is still -1, and
 * writing it gives it the next id from _tfpId, so a record shared by several fs items is written
 * once.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;

using Msf.Csv;
using Msf.Extension;
using Msf.Data;

/// <summary>
/// バイナリ形式出力.
/// </summary>
internal partial class GraphWriter
{
    private readonly fd _mesh;
    /// <summary>
    /// Next id to give a written record; it starts at 0 for each writer.
    /// </summary>
    private          int _tfpId;

    GraphWriter(fd mesh)
    {
        _mesh = mesh;
        SetId();
    }

    internal static void Write(BinaryWriter wtr, fd mesh)
    {
        new GraphWriter(mesh).WriteMesh(wtr);
    }

    void SetId()
    {
        var id = 0;
        foreach (var pnt in _mesh.l) {
            pnt.r = id++;
        }

        id = 0;
        foreach (var fac in _mesh.m) {
            fac.d_ = id++;
        }

        // TFP id
        foreach (var fac in _mesh.m) {
            foreach (var obj in fac.e) {
                if (obj is fs line) {
                    // -1 marks the record as not yet written, which WritePoint checks.
                    line.a.t = -1; // overwrite.
                }
            }
        }
    }

    void WritePoint(BinaryWriter wtr, fs pnt, ff fac)
    {
        // Only the first fs that reaches a shared record writes it; later ones see the id that
        // DoWrite stored and skip it.
        if (pnt.a.t == -1) {
            // Common.
            DoWrite(wtr, pnt.a);
        }

        // TFP
        switch (pnt.b) {
            // A null or unrecognised b is written as a single 0 byte.
            case            null: wtr.Write((byte) 0); break;
            case MarkerStyle _: WriteLineTerrain(         wtr, pnt, fac.d_   ); break;
            case ValueLabel _: WriteLineFoundation(      wtr, pnt, fac.d_   ); break;
            case LineStyle _: WriteLineEngineering(     wtr, pnt, fac.d_   ); break;
            case BoxSize _: WriteLineForest(          wtr, pnt, fac.d_   ); break;
            case fp _: WriteLineBackground(      wtr, pnt, fac.d_   ); break;
            case fq _: WriteLineBackgroundRoad(  wtr, pnt, fac.d_   ); break;
            case SummaryView _: WriteBoundaryFoundation(  wtr, pnt, fac.d_   ); break;
            case TextLayer _: WriteLineBackgroundFlag(  wtr, pnt, fac.d_   ); break;
            default:  wtr.Write((byte) 0); break;
        }
    }

    void DoWrite(BinaryWriter wtr, fj p)
    {
        // The tag byte 3 comes before the record's fields.
        wtr.Write((byte) 3);
        wtr.Write(p.k.r);
        wtr.Write(  p.l);
        wtr.Write(p.m.ToArgb());
        wtr.Write(  p.n);
        wtr.Write((int) p.o);
        wtr.Write(  p.p);
        wtr.Write(  p.q);
        wtr.Write(  p.r);
        wtr.Write(  p.s);
        // Storing the id moves t off -1, so this record is not written again.
        p.t = _tfpId++;
    }
}
