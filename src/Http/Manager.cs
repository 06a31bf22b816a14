using System;
using System.Collections.Generic;

namespace Http
{
    /// <summary>
    /// The game server's client. The server is not rebuilt here: each request is kept, in order, and
    /// answered at once as not paid, so nothing changes; the host may answer a kept request itself.
    /// </summary>
    public class Manager
    {
        private static Manager instance;

        public static Manager Instance()
        {
            return instance ?? (instance = new Manager());
        }

        /// <summary>
        /// The region of the game server the client plays on.
        /// </summary>
        public WorldRegion Region { get; set; } = WorldRegion.Europe;

        public List<Request> Requests { get; } = new List<Request>();

        public void Send(string method, Dictionary<string, object> parameters, Action<JsonPrefs> onAnswer)
        {
            var request = new Request(method, parameters, onAnswer);
            Requests.Add(request);
            request.Answer(new Dictionary<string, object> { { "paid", false } });
        }
    }

    /// <summary>
    /// A request to the game server and what to do with its answer.
    /// </summary>
    public class Request
    {
        private readonly Action<JsonPrefs> onAnswer;

        public Request(string method, Dictionary<string, object> parameters, Action<JsonPrefs> onAnswer)
        {
            Method = method;
            Parameters = parameters;
            this.onAnswer = onAnswer;
        }

        public string Method { get; private set; }

        public Dictionary<string, object> Parameters { get; private set; }

        /// <summary>
        /// The server's answer, a JSON object parsed or as text.
        /// </summary>
        public void Answer(object answer)
        {
            onAnswer(new JsonPrefs(answer));
        }
    }
}
