/*
 * Visit acts only on fs items whose a.k.n flag is set, passing them with IsOnForest to
 * CreateBearingOkCancel when UseAlternate is true and to CreateBearingCancel otherwise.
 */
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Msf.Data;
using Msf.Extension;
using Msf.View;

internal static partial class ItemProcessor
{
    private sealed partial class ItemVisitor
    {
        public bool UseAlternate;

        internal void Visit(fi fac)
        {
            if (!(fac is fs pnt)) return;

            if (pnt.a.k.n) {
                if (UseAlternate) {
                    CreateBearingOkCancel(pnt, IsOnForest);
                }
                else
                {
                    CreateBearingCancel  (pnt, IsOnForest);
                }
            }
        }
    }
}
