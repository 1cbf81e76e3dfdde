/*
 * Checks ElasticSearchDataAccess against a small set of EsDoc documents stored under type "esdoc".
 * The tests cover indexing in single, async and bulk forms; queries and filters with paging, sort,
 * field selection and highlight; term facets; suggest ordering; delete by query; and the combining
 * and comparison rules of the query builders. Queries name fields in lower case while EsDoc's
 * properties are PascalCase. Ids fixes an ascending id order and reads the first page of ten, so
 * results compare as ordered lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTELIO.Framework.ElasticSearch;
using Xunit;

public class EsDoc
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Body { get; set; }
    public string User { get; set; }
    public int Size { get; set; }
    public decimal Amount { get; set; }
    public bool Shared { get; set; }
}

public class ElasticSearchTests
{
    const string Type = "esdoc";
    /// <summary>
    /// Receives the hit count through the ref parameter of each query call and is overwritten on
    /// every call.
    /// </summary>
    long total;

    // Each test has its own index, so the in-process store never mixes their documents.
    static ElasticSearchDataAccess Access()
    {
        return new ElasticSearchDataAccess(new ElasticSearchConnection("127.0.0.1", 9200, Guid.NewGuid().ToString("N"), ConnectionType.NetHttp));
    }

    static EsDoc Doc(int id, string name, string body, string user, int size)
    {
        return new EsDoc { Id = id, Name = name, Body = body, User = user, Size = size };
    }

    static ElasticSearchDataAccess Seeded()
    {
        var a = Access();
        // The seed set: "red" is in doc 1's name and in the bodies of docs 2 and 4; "shoe" is in
        // the bodies of docs 1 and 2. User u1 owns docs 1, 2 and 4, and each doc's size equals its
        // id.
        a.IndexMany(new[] { Doc(1, "red", "shoe box", "u1", 1), Doc(2, "plan", "red shoe", "u1", 2),
            Doc(3, "notes", "blue hat", "u2", 3), Doc(4, "list", "red hat", "u1", 4) }, a.Connection.Database, Type);
        return a;
    }

    IEnumerable<int> Ids(ElasticSearchDataAccess a, ElasticSearchQuery q)
    {
        // Setting Order here replaces any order the test set earlier, so Ids always returns ids
        // ascending.
        a.Order = new ElasticSearchOrder().AddAscending("id");
        return a.ExecuteQuery<EsDoc>(q, Type, 1, 10, ref total).Select(d => d.Id).ToList();
    }

    [Fact]
    public async Task Index_all_four_ways_store_documents_in_the_given_index_and_type()
    {
        var a = Access();
        string db = a.Connection.Database;
        a.Index(Doc(1, "a", "", "u1", 1), db, Type);
        await a.IndexAsync(Doc(2, "b", "", "u1", 1), db, Type);
        a.IndexMany(new[] { Doc(3, "c", "", "u1", 1) }, db, Type);
        // Doc 1 is indexed again with name a2, so the same id overwrites the earlier document
        // instead of adding a fifth.
        await a.IndexManyAsync(new[] { Doc(4, "d", "", "u1", 1), Doc(1, "a2", "", "u1", 1) }, db, Type);
        Assert.Equal(new[] { 1, 2, 3, 4 }, Ids(a, null));
        Assert.Equal("a2", a.ExecuteQuery<EsDoc>(ElasticSearchQuery.Eq("id", 1), Type, 1, 10, ref total).Single().Name);
        var other = Access();
        // The index and type passed to Index take precedence over the access object's own
        // connection: docs 5 and 6 land in the other access's index under type "other".
        a.Index(Doc(5, "e", "", "u1", 1), other.Connection.Database, "other");
        await a.IndexAsync(Doc(6, "f", "", "u1", 1), other.Connection.Database, "other");
        Assert.Equal(new[] { 5, 6 }, other.ExecuteQuery<EsDoc>(null, "other", 1, 10, ref total).Select(d => d.Id).OrderBy(i => i));
    }

    [Fact]
    public void Query_and_filter_page_sort_fields_and_highlight()
    {
        var a = Seeded();
        a.HighLightList.Add(new ElasticSearchHighlight { FieldName = "body", PreTags = "[", PostTags = "]", MaxSize = 50 });
        // Lk matches the term in body. The highlight wraps each hit in [ and ], giving "[shoe]
        // box" for doc 1 and "red [shoe]" for doc 2.
        var r = a.ExecuteQueryResponse<EsDoc>(ElasticSearchQuery.Lk("body", "shoe"), Type, 1, 10, ref total);
        Assert.Equal(2, total);
        Assert.Equal(new[] { "[shoe] box", "red [shoe]" }, r.Highlights.Values.Select(h => h["body"].Single()).OrderBy(s => s));

        a.Order = new ElasticSearchOrder().AddDescending("size");
        a.Fields = new ElasticSearchFields();
        a.Fields.Fields.Add("id");
        // u1 owns docs 1, 2 and 4; sorted by size descending they run 4, 2, 1, so page 2 of size 2
        // holds only doc 1. With Fields limited to id, Name comes back null.
        var page2 = a.ExecuteFilter<EsDoc>(ElasticSearchFilter.Eq("user", "u1"), Type, 2, 2, ref total).Single();
        Assert.Equal(3, total);
        Assert.Equal(1, page2.Id);
        Assert.Null(page2.Name);
        Assert.Equal(new[] { 4, 2 }, a.ExecuteFilterResponse<EsDoc>(ElasticSearchFilter.Eq("user", "u1"), Type, 1, 2, ref total).Documents.Select(d => d.Id));
    }

    [Fact]
    public void Facet_counts_terms_of_matching_documents()
    {
        var a = Seeded();
        // Only docs 2, 3 and 4 have size of at least 2; of these u1 owns 2 and 4, and u2 owns 3.
        // With a null query all four documents count, so u1 gets three.
        var facets = a.ExecuteQueryFacet<EsDoc>(1, 10, ElasticSearchQuery.Gte("size", 2), new List<string> { "user" });
        Assert.Equal(2, facets["user"]["u1"]);
        Assert.Equal(1, facets["user"]["u2"]);
        Assert.Equal(3, a.ExecuteQueryFacet<EsDoc>(1, 10, null, new List<string> { "user" })["user"]["u1"]);
    }

    [Fact]
    public void Suggest_returns_the_index_in_order()
    {
        var a = Seeded();
        a.Order = new ElasticSearchOrder().AddDescending("id");
        // Suggest returns every document in the set order. Page 2 of size 2 in descending order
        // therefore holds 2 and 1.
        Assert.Equal(new[] { 4, 3, 2, 1 }, a.ExecuteSuggest<EsDoc>(1, 10, ref total).Select(d => d.Id));
        Assert.Equal(4, total);
        Assert.Equal(new[] { 2, 1 }, a.ExecuteSuggest<EsDoc>(2, 2, ref total).Select(d => d.Id));
    }

    [Fact]
    public void Delete_by_query_removes_matches_only_and_refuses_null()
    {
        var a = Seeded();
        // A null query deletes nothing and returns false rather than clearing the index.
        Assert.False(a.Delete(null, Type));
        Assert.True(a.Delete(ElasticSearchQuery.Eq("user", "u1"), Type));
        Assert.Equal(new[] { 3 }, Ids(a, null));
    }

    [Fact]
    public void And_skips_nulls_and_gives_null_when_empty()
    {
        var a = Seeded();
        Assert.Null(ElasticSearchQuery.And(null, null));
        // Null operands are dropped, leaving user u1 AND body containing red: docs 2 and 4. Doc 1
        // drops out because its "red" is in the name.
        Assert.Equal(new[] { 2, 4 }, Ids(a, ElasticSearchQuery.And(null, ElasticSearchQuery.Eq("user", "u1"), ElasticSearchQuery.Lk("body", "red"))));
        Assert.Equal(new[] { 3 }, Ids(a, ElasticSearchQuery.NotEq("user", "u1")));
    }

    [Fact]
    public void Between_rejects_from_not_below_to_and_keeps_both_bounds()
    {
        var a = Seeded();
        // Equal bounds throw, so from must be strictly below to. Both bounds are inclusive: 2..3
        // gives docs 2 and 3, and a null lower bound leaves only the upper bound, so size up to 2
        // gives docs 1 and 2.
        Assert.Throws<ArgumentException>(() => ElasticSearchQuery.Between("size", 3, 3));
        Assert.Equal(new[] { 2, 3 }, Ids(a, ElasticSearchQuery.Between("size", 2, 3)));
        Assert.Equal(new[] { 1, 2 }, Ids(a, ElasticSearchQuery.Between("size", null, 2)));
    }

    [Fact]
    public void Gt_and_Lt_are_exclusive_Gte_and_Lte_inclusive_Eq_compares_by_value()
    {
        var a = Seeded();
        Assert.Equal(new[] { 3, 4 }, Ids(a, ElasticSearchQuery.Gt("size", 2)));
        Assert.Equal(new[] { 2, 3, 4 }, Ids(a, ElasticSearchQuery.Gte("size", 2)));
        Assert.Equal(new[] { 1 }, Ids(a, ElasticSearchQuery.Lt("size", 2)));
        Assert.Equal(new[] { 1, 2 }, Ids(a, ElasticSearchQuery.Lte("size", 2)));
        // A stored number or boolean equals only the same value, never a part of its text.
        a.Index(new EsDoc { Id = 5, Amount = 2.5m, Shared = true }, a.Connection.Database, Type);
        Assert.Equal(new[] { 5 }, Ids(a, ElasticSearchQuery.Eq("amount", 2.5m)));
        Assert.Empty(Ids(a, ElasticSearchQuery.Eq("amount", 5)));
        Assert.Equal(new[] { 5 }, Ids(a, ElasticSearchQuery.Eq("shared", true)));
    }

    [Fact]
    public void MultiMatch_needs_every_term_in_one_field()
    {
        var a = Seeded();
        // Doc 1 has red in its name and shoe in its body only: no single field holds both.
        Assert.Equal(new[] { 2 }, Ids(a, ElasticSearchQuery.MultiMatch(new[] { "name", "body" }, "red shoe")));
        // A single term needs only one field to match: red is in doc 1's name and in the bodies of
        // docs 2 and 4.
        Assert.Equal(new[] { 1, 2, 4 }, Ids(a, ElasticSearchQuery.MultiMatch(new[] { "name", "body" }, "red")));
    }
}
