// Stand-in for the city's citizen API server, which can't be had here: it keeps what the app sends
// in memory and answers from it. Start: dotnet run --project stubs/CitizenApi --urls http://127.0.0.1:5080
CitizenApi.CitizenApiServer.Build(args, new CitizenApi.CitizenApiServer(), logging: true).Run();
