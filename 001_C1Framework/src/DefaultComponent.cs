/*
 * Concrete ComponentBase that forwards the given host, or null when none is supplied, with false.
 */
namespace C1.Framework
{
    internal class DefaultComponent : ComponentBase
    {
        public DefaultComponent(ComponentHost host) : base(host, false)
        {
        }

        public DefaultComponent() : this((ComponentHost)null)
        {
        }
    }
}
