// Stand-in for the maker's core library: the logger contract with a console logger, and the
// read-only configuration, which hands on to Microsoft.Extensions.Configuration.Json.
using System;
using Microsoft.Extensions.Configuration;

namespace QuareFen.Core.Contracts.Interfaces
{
    public interface ILogger
    {
        void LogInfo(string message);
        void LogWarn(string message);
        void LogError(string message, Exception exception);
        void LogError(Exception exception);
    }

    public sealed class ConsoleLogger : ILogger
    {
        public void LogInfo(string message)
        {
            Console.WriteLine($"INFO {message}");
        }

        public void LogWarn(string message)
        {
            Console.WriteLine($"WARN {message}");
        }

        public void LogError(string message, Exception exception)
        {
            Console.WriteLine($"ERROR {message} {exception.Message}");
        }

        public void LogError(Exception exception)
        {
            Console.WriteLine($"ERROR {exception.Message}");
        }
    }
}

namespace QuareFen.Core.Configuration
{
    public interface IReadOnlyConfiguration
    {
        string this[string key] { get; }
    }

    public sealed class JsonFileConfiguration : IReadOnlyConfiguration
    {
        private readonly IConfigurationRoot root;

        /// <summary>
        /// A relative path is found beside the running program.
        /// </summary>
        public JsonFileConfiguration(string path)
        {
            this.root = new ConfigurationBuilder().AddJsonFile(path).Build();
        }

        public string this[string key]
        {
            get { return root[key]; }
        }
    }
}
