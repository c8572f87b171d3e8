// Replacement of the product's time-keeping and proposals servers, for local runs.
// Start: dotnet run --project stubs/TimeKeepingServer -- --urls http://127.0.0.1:10090 [--files DIR]
TimeKeepingServer.Server.Create(args).Run();
