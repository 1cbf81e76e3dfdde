/*
 * Wraps a Nest BaseFilter so that callers build filters only through static factories such as Eq,
 * and read the result back through FilterDescriptor.
 */
using Nest;

namespace TALTELIO.Framework.ElasticSearch
{
    /// <summary>
    /// ElasticSearch过滤器
    /// </summary>
    public class ElasticSearchFilter
    {
        BaseFilter _filterDescriptor;

        private ElasticSearchFilter(BaseFilter filterDescriptor)
        {
            _filterDescriptor = filterDescriptor;
        }

        public BaseFilter FilterDescriptor
        {
            get
            {
                return _filterDescriptor;
            }
        }

        /// <summary>
        /// 等于过滤
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="value">值</param>
        public static ElasticSearchFilter Eq(string fieldName, object value)
        {
            // A term filter matches the stored value exactly, without analysing the field text.
            return new ElasticSearchFilter(new FilterDescriptor<object>().Term(fieldName, value));
        }
    }
}
