/*
 * Brackets the base tag rendering with two HtmlAnchor entries in PageContext.s(): one built from
 * the name, href and target attributes before it, and one obtained from l() after it.
 */
namespace C1.Framework.Html
{
    internal class AnchorRenderer : HtmlTagBase
    {
        public AnchorRenderer(HtmlDocument document, ComponentHost host) : base(document, host)
        {
        }

        public override void a(HtmlRenderArgs args)
        {
            HtmlAnchor anchor = new HtmlAnchor();
            anchor.a(true);
            anchor.a((string)args.c()["name"]);
            anchor.c((string)args.c()["href"]);
            anchor.b((string)args.c()["target"]);
            PageContext.s().Add((object)anchor);
            int startIndex = PageContext.s().Count;
            base.a(args);
            int endIndex = PageContext.s().Count;
            anchor = (HtmlAnchor)(object)anchor.l();
            anchor.a(false);
            PageContext.s().Add((object)anchor);
            // The opening anchor sits just below startIndex and endIndex is the closing anchor's
            // index, so this covers the content and the closing anchor. For example, a count of 5
            // with 3 child entries marks indexes 5 through 8.
            for (int index = startIndex; index <= endIndex; index++)
            {
                PageContext.s().a(index).m(true);
            }
        }
    }
}
