/*
 * Stores scanning batches and their items in the LiteDB collection "Batches", opening and
 * disposing a new database on DBPath for every call. A caller creates a batch with NewBatch, adds
 * items with NewBatchItem, then marks each item as complete or errored. Every change edits the
 * caller's in-memory batch first and then rewrites the whole document with Update, throwing when
 * Update reports no stored batch with that Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IDataAccess.Enums;
using IDataAccess.Models;
using LiteDB;
using PelneTix.RalviLio.Core.Enums;

namespace EmbeddedDataAccess.Repositories
{
    public class BatchScanningRepository : BaseRepository
    {
        public BatchScanningRepository(ConnectionString dbPath, string apiToken)
            : base(dbPath, apiToken)
        {
        }
        public IBatch NewBatch()
        {
            Models.Batch batchTemp = new Models.Batch();
            batchTemp.Created = DateTime.Now;
            using (var d = new LiteDatabase(DBPath))
            {
                var col = d.GetCollection<Models.Batch>("Batches");
                // Insert returns the id LiteDB stored; it is written back so later Update calls on
                // this object find the document.
                batchTemp.Id = col.Insert(batchTemp);
            }
            return batchTemp;
        }

        public IBatch getBatchById(int id)
        {
            using (var d = new LiteDatabase(DBPath))
            {
                var col = d.GetCollection<Models.Batch>("Batches");
                // FindById returns null when no batch has this id.
                return col.FindById(id);
            }
        }

        public List<IBatch> getAll()
        {
            using (var d = new LiteDatabase(DBPath))
            {
                var col = d.GetCollection<Models.Batch>("Batches");
                return col.FindAll().ToList<IBatch>();
            }
        }

        public IBatchItem NewBatchItem(ref IBatch batch, int orderID, OrderStatus futureStatus)
        {
            if (batch.BatchItems == null)
            {
                batch.BatchItems = new List<IBatchItem>();
            }
            Models.BatchItem toAdd = new Models.BatchItem();
            // Ids are 1-based positions, so a batch holding 2 items gives the new one id 3. The
            // item stays in the in-memory list even if the Update below fails.
            toAdd.id = batch.BatchItems.Count + 1;
            toAdd.Created = DateTime.Now;
            toAdd.OrderId = orderID;
            toAdd.Status = BatchItemStatus.Waiting;
            toAdd.RequestedStatus = futureStatus;
            batch.BatchItems.Add(toAdd);
            using (var d = new LiteDatabase(DBPath))
            {
                var col = d.GetCollection<IBatch>("Batches");
                if (!col.Update(batch))
                {
                    throw new Exception("Fail adding New batch item");
                }
            }
            return toAdd;
        }
        public IBatchItem setBatchItemError(ref IBatch batch, int batchItemID, string error)
        {
            // Single throws if no item, or more than one, has this id; the whole batch is then
            // saved with the changed item.
            IBatchItem item = batch.BatchItems.Single(b => b.id == batchItemID);
            int index = batch.BatchItems.IndexOf(item);
            item.Status = BatchItemStatus.Error;
            item.ErrorMessage = error;
            batch.BatchItems[index] = item;
            using (var d = new LiteDatabase(DBPath))
            {
                var col = d.GetCollection<IBatch>("Batches");
                if (!col.Update(batch))
                {
                    throw new Exception("Fail setting error batch item " + batchItemID + " in batch id " + batch.Id);
                }
            }
            return item;
        }
        public IBatchItem setBatchItemComplete(ref IBatch batch, int batchItemID)
        {
            // Same lookup and save as setBatchItemError, but leaves ErrorMessage as it was.
            IBatchItem item = batch.BatchItems.Single(b => b.id == batchItemID);
            int index = batch.BatchItems.IndexOf(item);
            item.Status = BatchItemStatus.Complete;
            batch.BatchItems[index] = item;
            using (var d = new LiteDatabase(DBPath))
            {
                var col = d.GetCollection<IBatch>("Batches");
                if (!col.Update(batch))
                {
                    throw new Exception("Fail completing batch item " + batchItemID + " in batch id " + batch.Id);
                }
            }
            return item;
        }

        public List<IBatch> getAllBatches()
        {
            using (var d = new LiteDatabase(DBPath))
            {
                var col = d.GetCollection<IBatch>("Batches");
                // Unlike getAll, this skips batches whose item list is null or empty; skip 0 and
                // limit int.MaxValue return all matches.
                return col.Find(b => (b.BatchItems != null && b.BatchItems.Any()), 0, int.MaxValue).ToList();
            }
        }

    }
}
