// Stand-in for the Elasticsearch.Net 1.x members TALTELIO.Framework's ElasticSearch folder calls: the
// connection interface ElasticClient takes, ThriftConnection and the term suggester's SuggestMode.
// No server is contacted: every client works on the one in-process store (see ElasticClient.cs).
using Nest;

namespace Elasticsearch.Net
{
    public enum SuggestMode { Popular }
}

namespace Elasticsearch.Net.Connection
{
    public interface IConnection { }
}

namespace Elasticsearch.Net.Connection.Thrift
{
    /// <summary>The Thrift transport. In process there is no wire, so it carries nothing.</summary>
    public class ThriftConnection : Elasticsearch.Net.Connection.IConnection
    {
        public ThriftConnection(ConnectionSettings settings) { }
    }
}
