// Stand-in for an Elasticsearch 7.17 server, which no registry serves here. It keeps documents in
// memory per index and answers the few calls the service and its tests make: the root, storing
// and reading a document, and a partial update that merges like Elasticsearch does.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
var documents = new ConcurrentDictionary<string, JsonObject>();

// NEST 7 refuses a server that does not name itself in this header.
app.Use((context, next) =>
{
    context.Response.Headers["X-Elastic-Product"] = "Elasticsearch";
    return next(context);
});

app.MapGet("/", () => Results.Json(new
{
    name = "stand-in",
    cluster_name = "stand-in",
    version = new { number = "7.17.5", build_flavor = "default" },
    tagline = "You Know, for Search"
}));
app.MapMethods("/", new[] { "HEAD" }, () => Results.Ok());

app.MapMethods("/{index}/_doc/{id}", new[] { "PUT", "POST" }, async (string index, string id, HttpRequest request) =>
{
    var document = (await JsonNode.ParseAsync(request.Body)).AsObject();
    var created = !documents.ContainsKey($"{index}/{id}");
    documents[$"{index}/{id}"] = document;
    return Results.Json(new { _index = index, _id = id, result = created ? "created" : "updated" }, statusCode: created ? 201 : 200);
});

app.MapGet("/{index}/_doc/{id}", (string index, string id) =>
    documents.TryGetValue($"{index}/{id}", out var source)
        ? Results.Json(new { _index = index, _id = id, found = true, _source = source })
        : Results.Json(new { _index = index, _id = id, found = false }, statusCode: 404));

app.MapPost("/{index}/_update/{id}", async (string index, string id, HttpRequest request) =>
{
    if (!documents.TryGetValue($"{index}/{id}", out var source))
    {
        return Results.Json(new
        {
            error = new { type = "document_missing_exception", reason = $"[_doc][{id}]: document missing", index },
            status = 404
        }, statusCode: 404);
    }
    var body = (await JsonNode.ParseAsync(request.Body)).AsObject();
    lock (source)
    {
        Merge(source, body["doc"].AsObject());
    }
    return Results.Json(new { _index = index, _id = id, result = "updated" });
});

app.Run();

// Objects are merged key by key; any other value replaces the stored one.
static void Merge(JsonObject target, JsonObject changes)
{
    foreach (var (key, value) in changes)
    {
        if (value is JsonObject changedObject && target[key] is JsonObject storedObject)
        {
            Merge(storedObject, changedObject);
        }
        else
        {
            target[key] = value?.DeepClone();
        }
    }
}
