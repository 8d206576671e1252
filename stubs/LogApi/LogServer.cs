// Stand-in for the app's log web API (doaa.api.example), which can't be had here. It answers
// POST /api/Doaa/InsertLog?action=..., keeps each entry (the action and the posted device data) as
// one JSON line in a file, prints one line per entry and answers with the kept entry.
// Settings: --urls (bind it to 127.0.0.1) and --log (the file, by default log.jsonl beside it).
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Text.Json.Nodes;

namespace Doaa.LogApi
{
    public static class LogServer
    {
        private static readonly object fileLock = new object();

        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.ClearProviders();
            string logFile = builder.Configuration["log"] ?? Path.Combine(AppContext.BaseDirectory, "log.jsonl");
            var app = builder.Build();

            app.MapPost("/api/Doaa/InsertLog", async (HttpRequest request, string action) =>
            {
                var entry = await JsonNode.ParseAsync(request.Body) as JsonObject ?? new JsonObject();
                entry["Action"] = action;
                string line = entry.ToJsonString();
                lock (fileLock)
                    File.AppendAllText(logFile, line + Environment.NewLine);
                Console.WriteLine("Log: " + line);
                return Results.Text(line, "application/json");
            });
            return app;
        }

        public static void Main(string[] args) => Create(args).Run();
    }
}
