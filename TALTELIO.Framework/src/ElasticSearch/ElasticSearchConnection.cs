namespace TALTELIO.Framework.ElasticSearch
{
    /// <summary>
    /// 连接方式
    /// </summary>
    public enum ConnectionType
    {
        NetHttp,
        Thrift
    }

    /// <summary>
    /// ElasticSearch连接
    /// </summary>
    public class ElasticSearchConnection
    {
        private string host;
        private int port;

        /// <summary>
        /// ElasticSearch连接
        /// </summary>
        /// <param name="host">主机</param>
        /// <param name="port">端口</param>
        /// <param name="database">默认索引</param>
        /// <param name="connType">连接方式</param>
        public ElasticSearchConnection(string host, int port, string database, ConnectionType connType)
        {
            this.host = host;
            this.port = port;
            Database = database;
            ConnType = connType;
        }

        /// <summary>
        /// 默认索引
        /// </summary>
        public string Database { get; private set; }

        /// <summary>
        /// 连接方式
        /// </summary>
        public ConnectionType ConnType { get; private set; }

        /// <summary>
        /// 服务地址
        /// </summary>
        public string GetUri()
        {
            return "http://" + host + ":" + port;
        }
    }
}
