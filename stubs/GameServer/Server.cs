// Stand-in for the game's server, answering in-process. It is not rebuilt: each request's answer
// is what the JSON state file holds under the request's name, or, where that holds an entry named
// after the request's parameter, that entry. The file's path comes from the setting
// GAME_SERVER_STATE (or StateFile); it is read again for every request.
using System;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    public static class Server
    {
        public static string StateFile = Environment.GetEnvironmentVariable("GAME_SERVER_STATE");

        /// <summary>The answer as JSON text, "null" when the file holds none for the request.</summary>
        public static string Request(string requestName, string param)
        {
            using (JsonDocument state = JsonDocument.Parse(File.ReadAllText(StateFile)))
            {
                JsonElement answer;
                if (!state.RootElement.TryGetProperty(requestName, out answer))
                {
                    return "null";
                }
                JsonElement byParam;
                if (!string.IsNullOrEmpty(param) && answer.ValueKind == JsonValueKind.Object && answer.TryGetProperty(param, out byParam))
                {
                    answer = byParam;
                }
                return answer.GetRawText();
            }
        }
    }
}
