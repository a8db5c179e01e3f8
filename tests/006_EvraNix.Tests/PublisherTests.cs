/*
 * Publishes to a real local RabbitMQ broker through RabbitMqPublisher. The publisher takes a list
 * of endpoints together with the Connect and Close callbacks and hands a connected Client to each
 * Publish action. Connect applies the publisher's timeout settings to the factory and runs every
 * broker call under a RabbitSocketDeadline, so a hung socket fails instead of blocking the test.
 * Each test waits for the broker first, then sends a JSON order message to a throwaway queue and
 * reads it back on the same channel.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EvraNix.RabbitMQ;
using Newtonsoft.Json;
using RabbitMQ.Client;
using Talderix.RabbitMQ;
using TorvoVel.RabbitObjects;
using Xunit;

namespace EvraNix.Tests
{
    /// <summary>
    /// Needs RabbitMQ on 127.0.0.1:5672 (Debian's rabbitmq-server, guest account); waits up to two
    /// minutes for it to come up.
    /// </summary>
    public class PublisherTests
    {
        private const string Broker = "127.0.0.1:5672";
        /// <summary>
        /// Nothing is expected to listen on this port, so connecting to it fails.
        /// </summary>
        private const string DeadBroker = "127.0.0.1:1";

        /// <summary>
        /// Keeps what Connect opens, so that Close and the publish actions reach the same deadline,
        /// connection and channel.
        /// </summary>
        private sealed class Client
        {
            public RabbitSocketDeadline Deadline;
            public IConnection Connection;
            public IModel Channel;
        }

        private static Client Connect(string endpoint)
        {
            var factory = new ConnectionFactory { HostName = endpoint.Split(':')[0], Port = int.Parse(endpoint.Split(':')[1]) };
            RabbitPublisherTimeouts.Configure(factory);
            var client = new Client { Deadline = new RabbitSocketDeadline(factory, RabbitPublisherTimeouts.Operation) };
            // Opening the connection gets the longer Initialization limit, while the channel setup
            // below runs under the deadline's default Operation limit.
            client.Deadline.Execute(() => client.Connection = factory.CreateConnection(), RabbitPublisherTimeouts.Initialization);
            // ConfirmSelect switches on publisher confirms, which WaitForConfirmsOrDie needs later
            // on this channel.
            client.Deadline.Execute(() => { client.Channel = client.Connection.CreateModel(); client.Channel.ConfirmSelect(); });
            return client;
        }

        private static void Close(Client client)
        {
            // Cleanup has its own time limit, and the null-conditional call covers a client whose
            // connection was never assigned.
            client.Deadline.ExecuteCleanup(() => client.Connection?.Close(), RabbitPublisherTimeouts.Cleanup);
        }

        private static void WaitForBroker()
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    Close(Connect(Broker));
                    return;
                }
                catch (Exception) when (clock.Elapsed < TimeSpan.FromMinutes(2))
                {
                    Thread.Sleep(1000);
                }
            }
        }

        private static BrokerWorkerOrderMessage PublishAndReceive(RabbitMqPublisher<Client> publisher, out string usedHost)
        {
            // Each call uses its own non-durable, auto-delete queue, so tests never read each
            // other's messages.
            string queue = "evranix-test-" + Guid.NewGuid().ToString("N");
            var sent = new BrokerWorkerOrderMessage
            {
                FGUID = Guid.NewGuid().ToString(), ExternalSystemId = 22, ObjectId = 101, ObjectType = 3,
                Order = new RabbitOrder { City = "Kraków", Value = 199.99m, OrderDate = new DateTime(2024, 5, 1, 10, 30, 0) }
            };
            string host = null;
            BasicGetResult received = null;
            publisher.Publish(client => client.Deadline.Execute(() =>
            {
                // Records which endpoint actually served the publish, so the failover test can
                // check it.
                host = client.Connection.Endpoint.ToString();
                client.Channel.QueueDeclare(queue, false, false, true, null);
                client.Channel.BasicPublish("", queue, true, null, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(sent)));
                // Waits for the broker's confirm and throws if the message is refused or the
                // confirm is late, so BasicGet only runs after the broker has accepted the
                // message.
                client.Channel.WaitForConfirmsOrDie(RabbitPublisherTimeouts.Confirmation);
                // With autoAck true the message is removed as it is read, and the queue is deleted
                // right after.
                received = client.Channel.BasicGet(queue, true);
                client.Channel.QueueDelete(queue);
            }));
            usedHost = host;
            Assert.NotNull(received);
            var message = JsonConvert.DeserializeObject<BrokerWorkerOrderMessage>(Encoding.UTF8.GetString(received.Body.ToArray()));
            Assert.Equal(sent.FGUID, message.FGUID);
            return message;
        }

        [Fact]
        public void PublishesOrderMessageToLocalBroker()
        {
            WaitForBroker();
            using (var publisher = new RabbitMqPublisher<Client>(new[] { Broker }, Connect, Close))
            {
                var message = PublishAndReceive(publisher, out _);
                Assert.Equal("Kraków", message.Order.City);
                Assert.Equal(199.99m, message.Order.Value);
                Assert.Equal(new DateTime(2024, 5, 1, 10, 30, 0), message.Order.OrderDate);
            }
        }

        [Fact]
        public void FailsOverWhenFirstBrokerIsDown()
        {
            WaitForBroker();
            using (var publisher = new RabbitMqPublisher<Client>(new[] { DeadBroker, Broker }, Connect, Close))
            {
                PublishAndReceive(publisher, out var host);
                // The dead endpoint is listed first, so ending up on :5672 shows the publisher
                // moved on to the next one.
                Assert.Contains(":5672", host);
            }

            // With only the dead broker the error names it.
            using (var publisher = new RabbitMqPublisher<Client>(new[] { DeadBroker }, Connect, Close))
            {
                var error = Assert.Throws<InvalidOperationException>(() => publisher.Publish(client => { }));
                // The message starts with the failed endpoint, followed by a colon and further
                // detail.
                Assert.StartsWith("All rabbits not responding. " + DeadBroker + ":", error.Message);
            }
        }
    }
}
