// The README's example: a small web app that watches the built-in counter sources, calls itself a few
// times and prints what its counter store receives, then stops by itself.
using CMS.Framework.Diagnostics;
using Diagnostics.Traces;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

var builder = WebApplication.CreateBuilder(args);
if (builder.Configuration["urls"] == null)
{
    builder.WebHost.UseUrls("http://127.0.0.1:0");
}
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
app.MapGet("/", () => "Hello");
await app.StartAsync();

using (var manager = new EventCounterWatcherManager(new PrintingStore()))
{
    foreach (var identity in KnowsCounterProvider.GetIdentities())
    {
        var wacher = new EventCounterWacher(TimeSpan.FromSeconds(1), identity, manager.CounterStoreProvider);
        await wacher.InitializeAsync();
        manager.Add(wacher);
    }

    using var client = new HttpClient { BaseAddress = new Uri(app.Urls.First()) };
    for (var i = 0; i < 3; i++)
    {
        Console.WriteLine($"GET {client.BaseAddress} -> {await client.GetStringAsync("/")}");
    }
    await Task.Delay(TimeSpan.FromSeconds(3));
}
await app.StopAsync();

/// <summary>
/// Prints each store's columns when it is initialised and each row it is given.
/// </summary>
internal sealed class PrintingStore : ICounterStoreProvider
{
    private readonly ConcurrentDictionary<string, string[]> columns = new();

    public Task InitializeAsync(string name, IEnumerable<CounterStoreColumn> columns)
    {
        this.columns[name] = columns.Select(x => x.Name).ToArray();
        Console.WriteLine($"{name} columns: {string.Join(", ", this.columns[name])}");
        return Task.CompletedTask;
    }

    public Task InsertAsync(string name, double?[] values)
    {
        Console.WriteLine($"{name}: {string.Join(", ", columns[name].Select((x, i) => $"{x}={values[i]?.ToString() ?? "null"}"))}");
        return Task.CompletedTask;
    }
}
