/*
 * Declares generic data access for one EntityBase type: add, update or add-or-update; remove by
 * entity, ID or predicate; truncate; and load all entities or those matching an expression
 * predicate.
 */
using MelvoVan.Core.Entities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MelvoVan.Core.Persistence.Repositories
{
    public interface IRepository<T> where T : EntityBase, new()
    {
        void Add(T newEntity);

        void Remove(T obsoleteEntity);

        void RemoveById(Guid id);

        void Truncate();

        void Update(T changedEntity);

        void AddOrUpdate(T newOrChangedEntity);

        IEnumerable<T> Load(Expression<Func<T, bool>> predicate);

        void DeleteByPredicate(Expression<Func<T, bool>> predicate);

        IEnumerable<T> LoadAll();
    }
}
