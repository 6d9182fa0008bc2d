/*
 * Brings a read canonical object graph up to currentVersion by running registered migration
 * providers in version order. Each provider is keyed by the version it migrates from, and the
 * whole graph is traversed once for each version step that has a provider.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
	class CanonicalMigrator
	{
		int currentVersion;

		Dictionary<int, IMigrationProvider> migrationProviders = new Dictionary<int, IMigrationProvider>();

		public CanonicalMigrator(int currentVersion)
		{
			this.currentVersion = currentVersion;
		}

		internal void RegisterMigrationProvider(IMigrationProvider migrationProvider)
		{
			// Registering a second provider with the same FromVersion replaces the first.
			migrationProviders[migrationProvider.FromVersion] = migrationProvider;
		}

		internal void MigrateFromVersion(CanonicalObject canonicalObject, int fromVersion, ICanonicalFactory factory)
		{
			if (fromVersion > currentVersion)
				throw new RecoverableException(String.Format(Xlator.XI("25980bba-ab56-4807-8cf6-96e30667f336", "Indatatformatets versionsnummer ({0}) är högre än högsta hanterbara versionsnummer ({1})."), fromVersion, currentVersion));
			// Example: fromVersion 2 and currentVersion 5 run the providers for 2, 3 and 4 where
			// registered; missing ones are skipped, and equal versions run nothing.
			for (int version = fromVersion; version < currentVersion; ++version)
			{
				if (migrationProviders.ContainsKey(version))
				{
					canonicalObject.Traverse(migrationProviders[version], factory);
				}
			}
		}
	}
}
