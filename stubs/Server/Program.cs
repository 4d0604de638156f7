// Small working replacement of the app's backend API (see README), for running here: the console
// entry point, e.g. `dotnet run --project stubs/Server -- 127.0.0.1:5080`.
using System;
using System.Threading;

namespace LanmeRix.Server
{
    /// <summary>
    /// Runs <see cref="ApiServer"/> until the process is killed.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Serves on the "host:port" given as the only argument.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Uso: dotnet run --project stubs/Server -- 127.0.0.1:PUERTO");
                return 2;
            }
            ApiServer server = ApiServer.Start(args[0]);
            Console.WriteLine("Servidor de reemplazo escuchando en " + server.Url);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
