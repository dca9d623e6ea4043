// Stand-in for the game's server: the guest login only. It makes a token per device and keeps it,
// so the same device gets the same token; an empty field fails.
using System;
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var tokens = new ConcurrentDictionary<string, string>();
WebApplication app = WebApplication.Create(args);
app.MapPost("/auth/login/guest", (Guest guest) =>
    string.IsNullOrEmpty(guest.device_id) || string.IsNullOrEmpty(guest.game_id)
        ? Results.Json(new { status = "failed" })
        : Results.Json(new { status = "successful", data = new { access_token = tokens.GetOrAdd(guest.game_id + "/" + guest.device_id, _ => Guid.NewGuid().ToString("N")) } }));
app.Run(app.Configuration["urls"] ?? "http://localhost:5080");

record Guest(string device_id, string game_id);
