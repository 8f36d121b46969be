/*
 * Declares a factory that produces IPersistenceContext instances, which are IDisposable.
 */
namespace MelvoVan.Core.Persistence.ContextMgmt
{
    public interface IPersistenceContextFactory
    {
        IPersistenceContext Create();
    }
}
