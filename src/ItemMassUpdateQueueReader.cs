/*
 * Two consumers turn mass-update messages into partial updates of item documents in the search
 * index. Each message carries UpdatedItems as JSON strings. Every string is parsed into a
 * BsonDocument, its Int64 "_id" selects the item, and the update tasks run concurrently until all
 * of them finish. Only then is a single Edit workflow request queued with all the item ids, and
 * the elapsed time is logged. The item reader sends every field except "_id", while the
 * custom-form reader sends only the converted form data and its count.
 */
using Core.Helpers.ElasticSearch;
using Core.Helpers.General;
using Core.Helpers.GeneralViewModels;
using Core.Helpers.QueueAccess;
using Core.Db.Models;
using Microsoft.Extensions.Logging;
using Serilog.Context;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Core.Db.ElasticSearch;
using Core.ESServices.Shared;
using MongoDB.Bson;
using System.Threading.Tasks;
using Core.Db.Mongo;

namespace ItemMassUpdateToESService
{
    /// <summary>
    /// Consumes item mass-update messages, writes each item's changed fields to the search index
    /// and queues one workflow edit event per message.
    /// </summary>
    public class ItemMassUpdateQueueReader : QueueReader<ItemMassUpdateRequest>, IItemMassUpdateQueueReader
    {
        private readonly IEsUpdateHelper<ItemViewModelES> itemEs;
        private readonly ILogger<IQueueReader> logger;
        private readonly IWorkflowQueueWriter workflowQueueWriter;

        public ItemMassUpdateQueueReader(
            IServiceAppSettings serviceAppSettings,
            IJsonConverter jsonConverter,
            IEsUpdateHelper<ItemViewModelES> itemEs,
            ILogger<IQueueReader> logger,
            IWorkflowQueueWriter workflowQueueWriter)
            : base(serviceAppSettings, jsonConverter, logger)
        {
            this.itemEs = itemEs;
            this.logger = logger;
            this.workflowQueueWriter = workflowQueueWriter;
        }

        /// <summary>
        /// With an empty UpdatedItems list, WhenAll completes at once and a workflow request with
        /// no entity ids is still queued.
        /// </summary>
        protected override async Task Execute(ItemMassUpdateRequest data)
        {
            var sw = Stopwatch.StartNew();
            var itemIds = new List<long>();
            // Updates are started in the loop and not awaited one at a time, so they run
            // concurrently.
            var updates = new List<Task>();
            foreach (var itemString in data.UpdatedItems)
            {
                // "_id" must be an Int64, otherwise AsInt64 throws and the whole message fails.
                var itemBson = BsonDocument.Parse(itemString);
                var itemId = itemBson["_id"].AsInt64;
                // Every other field of the updated item replaces the indexed one.
                var changedFields = itemBson.ToDictionary();
                // Removing "_id" leaves only the fields to change in the partial update.
                changedFields.Remove("_id");
                updates.Add(itemEs.UpdatePartialDocAsync(itemId, changedFields));
                // itemIds keeps the order of UpdatedItems, and a duplicated id is sent and listed
                // twice.
                itemIds.Add(itemId);
            }

            // If one index update fails, the workflow event is never queued for the batch.
            await Task.WhenAll(updates);

            workflowQueueWriter.QueueWorkflowRequest(new WorkflowRequest
            {
                UserId = data.UserId,
                OrganizationId = data.OrganizationId,
                Action = WorkflowActionEnum.Edit,
                ModelType = WorkflowTypeEnum.Item,
                EntityIds = itemIds.ToArray(),
                OfficeId = data.OfficeId
            });

            sw.Stop();
            logger.LogInformation($"Mass Update - Completed {data.UpdatedItems.Count} items in {sw.ElapsedMilliseconds}ms");
        }
    }

    /// <summary>
    /// Handles custom-form mass updates; only FormData and FormDataCount of each item are
    /// overwritten in the index.
    /// </summary>
    public class ItemMassUpdateCustomFormQueueReader: QueueReader<ItemMassUpdateCustomFormRequest>, IItemMassUpdateCustomFormQueueReader
    {
        private readonly IEsHelper esHelper;
        private readonly IEsUpdateHelper<ItemViewModelES> itemEs;
        private readonly ILogger<IQueueReader> logger;
        private readonly IWorkflowQueueWriter workflowQueueWriter;
        /// <summary>
        /// Shared across calls to Execute and emptied in the finally block, so each message starts
        /// with an empty list even after a failure.
        /// </summary>
        private readonly List<Task> updates = new List<Task>();

        public ItemMassUpdateCustomFormQueueReader(
            IServiceAppSettings serviceAppSettings,
            IJsonConverter jsonConverter,
            IEsHelper esHelper,
            IEsUpdateHelper<ItemViewModelES> itemEs,
            ILogger<IQueueReader> logger,
            IWorkflowQueueWriter workflowQueueWriter)
            : base(serviceAppSettings, jsonConverter, logger)
        {
            this.esHelper = esHelper;
            this.itemEs = itemEs;
            this.logger = logger;
            this.workflowQueueWriter = workflowQueueWriter;
        }

        protected override async Task Execute(ItemMassUpdateCustomFormRequest data)
        {
            try
            {
                 var sw = Stopwatch.StartNew();
                 var itemIds = new List<long>();
                 foreach (var itemString in data.UpdatedItems)
                 {
                    var itemBson = BsonDocument.Parse(itemString);
                    // FormData is converted from the whole parsed document, and its Count is
                    // stored beside it as FormDataCount.
                    var formData = esHelper.ConvertFormDataFromDoc(itemBson);
    
                    updates.Add(itemEs.UpdatePartialDocAsync(itemBson["_id"].AsInt64, new { FormData = formData, FormDataCount = formData.Count }));
    
                    // A non-Int64 "_id" throws here or on the update line above, and the finally
                    // block still clears the tasks already added.
                    itemIds.Add(itemBson["_id"].AsInt64);
                }
    
                await Task.WhenAll(updates);
    
                workflowQueueWriter.QueueWorkflowRequest(new WorkflowRequest
                {
                    UserId = data.UserId,
                    OrganizationId = data.OrganizationId,
                    Action = WorkflowActionEnum.Edit,
                    ModelType = WorkflowTypeEnum.Item,
                    EntityIds = itemIds.ToArray(),
                    OfficeId = data.OfficeId
                });
    
                sw.Stop();
                logger.LogInformation($"Mass Update Custom Data - Completed {data.UpdatedItems.Count} items in {sw.ElapsedMilliseconds}ms");
            }
            finally
            {
                updates.Clear();
            }
        }
    }
}
