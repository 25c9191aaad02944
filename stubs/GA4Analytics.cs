// Stand-in for the maker's GA4 client. The GA4 collection server can't be reached here, so the
// sender writes the measurement id and the JSON body it would post to a TextWriter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace QuareFen.GA4Analytics
{
    public sealed record Event(string Name, IDictionary<string, string> Parameters)
    {
        public sealed class Builder
        {
            private readonly string name;
            private readonly Dictionary<string, string> parameters;

            public Builder(string name, IDictionary<string, string> parameters)
            {
                this.name = name;
                this.parameters = parameters == null
                    ? new Dictionary<string, string>()
                    : new Dictionary<string, string>(parameters);
            }

            /// <summary>
            /// A null value is kept and sent as null.
            /// </summary>
            public Builder SetParameter(string key, string value)
            {
                parameters[key] = value;
                return this;
            }

            public Event Build()
            {
                return new Event(name, parameters);
            }
        }
    }

    public sealed record EventRequest(string ClientId, IDictionary<string, string> UserProperties, IList<Event> Events)
    {
        public sealed class Builder
        {
            private readonly Dictionary<string, string> userProperties = new Dictionary<string, string>();
            private readonly List<Event> events = new List<Event>();
            private string clientId;

            public Builder SetClientId(string clientId)
            {
                this.clientId = clientId;
                return this;
            }

            public Builder AddUserProperty(string name, string value)
            {
                userProperties[name] = value;
                return this;
            }

            public Builder AddEvent(Event evnt)
            {
                events.Add(evnt);
                return this;
            }

            public EventRequest Build()
            {
                return new EventRequest(clientId, userProperties, events);
            }
        }
    }

    public sealed record TransportConfig(string MeasurementId, string ApiSecret, bool UseDebugEndpoint);

    public interface IBlockingEventSender
    {
        void Send(EventRequest request, TransportConfig transportConfig, TimeSpan timeout);
    }

    public sealed class TextWriterEventSender : IBlockingEventSender
    {
        private readonly TextWriter writer;

        public TextWriterEventSender(TextWriter writer)
        {
            this.writer = writer;
        }

        /// <summary>
        /// Writes "measurementId body" on one line, the body in the Measurement Protocol's form.
        /// </summary>
        public void Send(EventRequest request, TransportConfig transportConfig, TimeSpan timeout)
        {
            string body = JsonSerializer.Serialize(new
            {
                client_id = request.ClientId,
                user_properties = request.UserProperties.ToDictionary(p => p.Key, p => new { value = p.Value }),
                events = request.Events.Select(e => new { name = e.Name, @params = e.Parameters }),
            });
            writer.WriteLine($"{transportConfig.MeasurementId} {body}");
        }
    }
}
