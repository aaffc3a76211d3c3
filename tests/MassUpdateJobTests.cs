/*
 * Integration tests that start the service's subscribers from its own container, publish
 * mass-update messages to RabbitMQ, and then check both the item documents in Elasticsearch and
 * the workflow request queued for them. xUnit builds ServiceFixture once and shares it across the
 * test class. Each test's constructor purges the workflow queue, so a test reads only its own
 * event. Helpers index seed documents over HTTP, publish messages naming items in Mongo's extended
 * JSON, and poll queues until something arrives.
 */
using Core.Db.Models;
using Core.Helpers.General;
using Core.Helpers.QueueAccess;
using Microsoft.Extensions.DependencyInjection;
using RabbitMQ.Client;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Xunit;

namespace ItemMassUpdateToESService.Tests
{
    /// <summary>
    /// The service's container as Program builds it, its subscribers started, against the RabbitMQ
    /// server and Elasticsearch stand-in that stubs/start-services runs.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public AppSettings Settings { get; } = new AppSettings();
        public IModel Channel { get; }
        public HttpClient Elasticsearch { get; }
        private readonly ItemMassUpdateMainEntry mainEntry;
        private readonly IConnection connection;

        public ServiceFixture()
        {
            Settings.SetupConfig();
            HostBuilderSetup.CreateHostBuilderAndDI(new string[0], Settings);
            mainEntry = DepInj.ServiceProvider.GetService<ItemMassUpdateMainEntry>();
            // The subscribers run for the whole test class; Dispose stops them once every test is
            // done.
            mainEntry.DoStart();
            connection = Settings.CreateConnection();
            Channel = connection.CreateModel();
            // Declared here too, so the tests can purge and poll the workflow queue before the
            // service first writes to it; the arguments match WorkflowQueueWriter's.
            Channel.QueueDeclare(Settings.RabbitMqWorkflowQueue, durable: true, exclusive: false, autoDelete: false);
            Elasticsearch = new HttpClient { BaseAddress = new Uri(Settings.ElasticSearchUri[0]) };
        }

        public void Dispose()
        {
            mainEntry.Stop();
            connection.Close();
        }
    }

    public class MassUpdateJobTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture service;

        public MassUpdateJobTests(ServiceFixture service)
        {
            this.service = service;
            // xUnit makes a new test-class instance for every test, so each test starts with an
            // empty workflow queue.
            service.Channel.QueuePurge(service.Settings.RabbitMqWorkflowQueue);
        }

        [Fact]
        public void ItemMassUpdate_WritesChangedFieldsAndQueuesOneWorkflowEvent()
        {
            IndexItems(101, 102);

            Publish(service.Settings.RabbitMqItemMassUpdateQueue, Item(101, "\"Status\":\"Disposed\""), Item(102, "\"Status\":\"Disposed\""));

            var workflowRequest = NextWorkflowRequest();
            // Both items arrive in one request, in the order the message listed them.
            Assert.Equal(new long[] { 101, 102 }, workflowRequest.EntityIds);
            Assert.Equal((WorkflowActionEnum.Edit, WorkflowTypeEnum.Item, 7, 1, 2),
                (workflowRequest.Action, workflowRequest.ModelType, workflowRequest.UserId, workflowRequest.OrganizationId, workflowRequest.OfficeId));
            foreach (var id in new[] { 101, 102 })
            {
                var document = Document(id);
                Assert.Equal("Disposed", (string)document["Status"]);
                // The untouched name field survives, so the update was partial rather than a
                // replacement of the document.
                Assert.Equal($"item {id}", (string)document["name"]);
            }
        }

        [Fact]
        public void CustomFormMassUpdate_WritesFormDataOfEachItemAndQueuesOneWorkflowEvent()
        {
            IndexItems(201, 202);

            // The second item carries no FormData, so its forms are emptied.
            Publish(service.Settings.RabbitMqMassUpdateFormQueue, Item(201, "\"FormData\":[{\"Color\":\"red\"},{\"Size\":3}]"), Item(202, "\"Name\":\"ignored\""));

            Assert.Equal(new long[] { 201, 202 }, NextWorkflowRequest().EntityIds);
            var first = Document(201);
            Assert.Equal(2, (int)first["formDataCount"]);
            Assert.Equal("red", (string)first["formData"][0]["Color"]);
            Assert.Equal(3, (int)first["formData"][1]["Size"]);
            var second = Document(202);
            Assert.Equal(0, (int)second["formDataCount"]);
            // The custom-form update writes only form data, so the item's other fields, such as
            // Name, never reach the document.
            Assert.Null(second["Name"]);
        }

        [Fact]
        public void MessageNamingAnItemMissingFromTheIndex_IsDeadLetteredWithoutWorkflowEvent()
        {
            IndexItems(301);
            // A server-named, exclusive, auto-delete queue bound to the fanout fail exchange
            // catches the dead-lettered message.
            var failQueue = service.Channel.QueueDeclare().QueueName;
            service.Channel.QueueBind(failQueue, service.Settings.RabbitMqItemMassUpdateFailExchange, "");

            // Item 399 was never indexed, so its update fails and the whole message is nacked
            // without requeue.
            Publish(service.Settings.RabbitMqItemMassUpdateQueue, Item(301, "\"Status\":\"Disposed\""), Item(399, "\"Status\":\"Disposed\""));

            var deadLetter = WaitFor(() => service.Channel.BasicGet(failQueue, true));
            Assert.Contains("399", Encoding.UTF8.GetString(deadLetter.Body.Span));
            // Waits half a second so that a workflow event, had one been queued, would be present
            // before the queue is checked for emptiness.
            Thread.Sleep(500);
            Assert.Null(service.Channel.BasicGet(service.Settings.RabbitMqWorkflowQueue, true));
        }

        [Fact]
        public void StartWithAMissingRegistration_ThrowsInsteadOfAppearingStarted()
        {
            // Every GetService call gives null, so Start meets a null reference instead of
            // completing.
            var mainEntry = new ItemMassUpdateMainEntry(service.Settings, new EmptyDependencyInjectionFactory(), null);

            Assert.Throws<NullReferenceException>(() => mainEntry.Start());
        }

        private class EmptyDependencyInjectionFactory : IDependencyInjectionFactory
        {
            public T GetService<T>() => default;
        }

        /// <summary>
        /// Builds the extended JSON Mongo uses for a long id; for example, Item(5, "\"A\":1") gives
        /// {"_id":{"$numberLong":"5"},"A":1}.
        /// </summary>
        private static string Item(long id, string fields) => $"{{\"_id\":{{\"$numberLong\":\"{id}\"}},{fields}}}";

        private void IndexItems(params int[] ids)
        {
            foreach (var id in ids)
            {
                // Every seed document has a name and Status Active, so the assertions can tell
                // updated fields from kept ones.
                service.Elasticsearch.PutAsJsonAsync($"{service.Settings.ItemsIndex}/_doc/{id}", new { name = $"item {id}", Status = "Active" })
                    .Result.EnsureSuccessStatusCode();
            }
        }

        private void Publish(string queue, params string[] updatedItems)
        {
            var message = new { UserId = 7, OrganizationId = 1, OfficeId = 2, UpdatedItems = updatedItems };
            // Published to the default exchange, routed by queue name and with no properties, so
            // the message is not persistent.
            service.Channel.BasicPublish("", queue, null, JsonSerializer.SerializeToUtf8Bytes(message));
        }

        private WorkflowRequest NextWorkflowRequest()
        {
            var message = WaitFor(() => service.Channel.BasicGet(service.Settings.RabbitMqWorkflowQueue, true));
            // Read with default System.Text.Json options, like the service's JsonConverter, so
            // property names must match exactly.
            return JsonSerializer.Deserialize<WorkflowRequest>(message.Body.Span);
        }

        private JsonNode Document(int id) =>
            JsonNode.Parse(service.Elasticsearch.GetStringAsync($"{service.Settings.ItemsIndex}/_doc/{id}").Result)["_source"];

        /// <summary>
        /// Polls up to 150 times, 100 ms apart, about 15 seconds in all, and returns the first
        /// non-null result; BasicGet gives null while a queue is empty.
        /// </summary>
        private static T WaitFor<T>(Func<T> poll) where T : class
        {
            for (var tries = 0; tries < 150; tries++)
            {
                var result = poll();
                if (result != null)
                {
                    return result;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("Nothing arrived within 15 seconds");
        }
    }
}
