// Stand-in for Zenject, which is not to be had here: the marker attribute and the start-up interface.
// The host that makes the objects calls the [Inject] methods and Initialize itself, as Zenject would.
using System;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectAttribute : Attribute
    {
    }

    public interface IInitializable
    {
        void Initialize();
    }
}
