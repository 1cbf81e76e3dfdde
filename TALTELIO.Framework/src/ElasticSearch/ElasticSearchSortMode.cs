/*
 * Two sort directions, ascending first, so the default value is Asc.
 */
namespace TALTELIO.Framework.ElasticSearch
{
    /// <summary>
    /// 排序方向
    /// </summary>
    public enum ElasticSearchSortMode
    {
        Asc,
        Desc
    }
}
