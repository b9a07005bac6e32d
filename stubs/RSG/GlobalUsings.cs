// Stands in for the project-wide import of the RSG promise library (LobbyMediator uses IPromise without a using).
global using RSG;
