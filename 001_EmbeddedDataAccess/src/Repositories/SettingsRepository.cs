/*
 * Loads and saves the settings record in a LiteDB collection named after SystemSettings, opening a
 * new database connection for each call and disposing it at the end. Get seeds a default record
 * the first time the collection is empty, then returns the record with id 1.
 */
using LiteDB;
using System;
using System.Linq;
using PelneTix.RalviLio.Core.Enums;
using EmbeddedDataAccess.Models;
using IDataAccess.Models;

namespace EmbeddedDataAccess.Repositories
{
    public class SettingsRepository : BaseRepository
    {
        public SettingsRepository(ConnectionString dbPath, string apiToken) : base(dbPath, apiToken)
        {

        }

        public void Update(ISystemSettings settings)
        {
            using (var _db = new LiteDatabase(DBPath))
            {
                // Only a SystemSettings instance can be saved, or the cast throws. LiteDB updates
                // by id and inserts nothing, so record 1 must already exist, which Get ensures.
                _db.GetCollection<SystemSettings>(nameof(SystemSettings)).Update((SystemSettings)settings);
            }
        }

        public ISystemSettings Get()
        {
            using (var _db = new LiteDatabase(DBPath))
            {
                // Seeding happens only when the collection is empty. If it holds records but none
                // with id 1, FindById returns null.
                if (_db.GetCollection<SystemSettings>(nameof(SystemSettings)).Count() == 0)
                {
                    InitiateSettings(_db);
                }

                return _db.GetCollection<SystemSettings>(nameof(SystemSettings)).FindById(1);
            }
        }

        private void InitiateSettings(LiteDatabase _db)
        {

            // The sync time starts one day before now. StdShipOverride, UseRmV3 and ManualLabels
            // keep their type defaults.
            var settings = new SystemSettings()
            {
                _id = 1,
                LastOrdersSync = DateTime.Now.AddDays(-1),
                BoxAndPackagingWeight = 200,
                ForceExpressedWeight = 6000,
                SwitchToTracked24 = false,
                UseRoyalmailForExpress = false,
                AllowDatabaseChanges = true,
                CourierTestMode = false,
                LabelTrayName = "",
                PickingTrayName = "",
                AisleTrayName = "",
                PrinterName = "",
                UsePrinter = true,
                UseLogging = true,
            };

            _db.GetCollection<SystemSettings>(nameof(SystemSettings)).Insert(settings);
        }

        
    }
}
