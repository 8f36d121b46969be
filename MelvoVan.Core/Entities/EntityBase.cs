/*
 * Base entity whose primary key defaults to a fresh Guid.
 */
using SQLite;
using System;


namespace MelvoVan.Core.Entities
{
	[Serializable]
	public abstract class EntityBase
	{
		public string Uuid { get; set; }

		[PrimaryKey]
		public virtual Guid Id { get; set; } = Guid.NewGuid();
	}

}
